using System.Threading;
using System.Threading.Tasks;

namespace CalbeTia.Flow.Abstraction
{
    /// <summary>
    /// 工作流步骤
    /// </summary>
    public abstract class FlowStep
    {
        /// <summary>
        /// 创建步骤
        /// </summary>
        /// <param name="stepId">步骤ID</param>
        protected FlowStep(string stepId)
        {
            this.StepId = stepId;
        }

        /// <summary>
        /// 步骤ID
        /// </summary>
        public string StepId { get; private set; }

        /// <summary>
        /// 执行步骤
        /// </summary>
        /// <param name="flow"></param>
        /// <param name="state"></param>
        /// <param name="opts">BeginAsync 传入的数据，其他情况为 null</param>
        /// <param name="ct"></param>
        /// <returns></returns>
        public abstract Task<FlowStepResult> ExecuteAsync(IFlow flow, FlowState state, object opts, CancellationToken ct);
    }
}
