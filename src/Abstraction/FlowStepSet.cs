/*
 * Holds a flow's steps keyed by step ID, together with the service provider they belong to. Each
 * step is registered once through Add, under its own StepId or an explicit ID. Steps are then
 * looked up with Find or enumerated with GetAllSteps.
 */
using System;
using System.Collections.Generic;

namespace CalbeTia.Flow.Abstraction
{
    /// <summary>
    /// 描述工作流步骤集合
    /// </summary>
    public class FlowStepSet
    {
        /// <summary>
        /// The default string comparer is ordinal and case-sensitive, so IDs that differ only in
        /// case are separate keys.
        /// </summary>
        readonly IDictionary<string, FlowStep> _steps = new Dictionary<string, FlowStep>();

        /// <summary>
        /// 创建步骤集合
        /// </summary>
        /// <param name="sp">依赖服务提供者</param>
        public FlowStepSet(IServiceProvider sp)
        {
            if(sp == null)
            {
                throw new ArgumentNullException(nameof(sp));
            }

            this.ServiceProvider = sp;
        }

        public IServiceProvider ServiceProvider { get; private set; }

        /// <summary>
        /// 添加新的工作流步骤(使用 StepId 值作为字典的键)
        /// </summary>
        /// <param name="step"></param>
        /// <returns>加入的新步骤</returns>
        public FlowStep Add(FlowStep step)
        {
            if (step == null)
            {
                throw new ArgumentNullException(nameof(step));
            }

            // Delegates to the keyed overload, so a null or empty StepId throws
            // ArgumentNullException there.
            return Add(step.StepId, step);
        }

        /// <summary>
        /// 添加新的工作流步骤
        /// </summary>
        /// <param name="stepId">分配的步骤ID</param>
        /// <param name="step"></param>
        /// <returns>加入的新步骤</returns>
        public FlowStep Add(string stepId, FlowStep step)
        {
            if (string.IsNullOrEmpty(stepId))
            {
                throw new ArgumentNullException(nameof(stepId));
            }

            if (step == null)
            {
                throw new ArgumentNullException(nameof(step));
            }

            // A duplicate ID is rejected rather than overwritten, so the first step registered
            // under an ID stays.
            if (_steps.ContainsKey(stepId))
            {
                throw new Exception($"{nameof(Add)}: 不得重复添加具有相同{nameof(step.StepId)}的步骤(stepId = {stepId})！");
            }

            // Returns the same instance that was passed in, so the call can be chained.
            return _steps[stepId] = step;
        }

        /// <summary>
        /// 查找工作流指定的节点
        /// </summary>
        /// <param name="stepId"></param>
        /// <returns>找到的工作步骤，若未找到返回 null</returns>
        /// <exception cref="ArgumentNullException"></exception>
        public FlowStep Find(string stepId)
        {
            if (string.IsNullOrEmpty(stepId))
            {
                throw new ArgumentNullException(nameof(stepId));
            }

            if (_steps.TryGetValue(stepId, out FlowStep node))
            {
                return node;
            }
            // An unknown ID yields null instead of throwing; only a null or empty ID throws.
            return null;
        }

        /// <summary>
        /// 获取步骤集合中所有步骤
        /// </summary>
        /// <returns></returns>
        public ICollection<FlowStep> GetAllSteps()
        {
            // Returns the dictionary's live values view, so steps added later also appear in it.
            return _steps?.Values;
        }
    }
}
