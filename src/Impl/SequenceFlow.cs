/*
 * Runs a flow's steps one after another, persisting state through the IFlowStateStore taken from
 * the step set's service provider. BeginAsync creates a fresh state at the start step.
 * ContinueAsync reloads a saved state that a step left Waiting and reruns that same step. Both go
 * through RunAsync, which follows each result's NextStepId until a result has none, then saves
 * once and returns that last result.
 */
using CalbeTia.Flow.Abstraction;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CalbeTia.Flow.Impl
{
    /// <summary>
    /// 顺序工作流
    /// </summary>
    public class SequenceFlow : IFlow
    {
        readonly FlowStepSet _steps;
        readonly string _beginStepId;

        /// <summary>
        /// 创建顺序工作流
        /// </summary>
        /// <param name="name">工作流名称</param>
        /// <param name="steps">步骤集合</param>
        /// <param name="beginStepId">开始步骤ID</param>
        public SequenceFlow(string name, FlowStepSet steps, string beginStepId)
        {
            this.Name = name;
            this.ServiceProvider = steps.ServiceProvider;
            _steps = steps;
            _beginStepId = beginStepId;
        }

        public string Name { get; private set; }

        public IServiceProvider ServiceProvider { get; private set; }

        /// <summary>
        /// Resolved on every access; the flow keeps no reference to the store itself.
        /// </summary>
        IFlowStateStore Store
        {
            get { return (IFlowStateStore)this.ServiceProvider.GetService(typeof(IFlowStateStore)); }
        }

        public Task<FlowState> GetFlowStateAsync(string flowId)
        {
            return Store.LoadStateAsync(flowId);
        }

        public Task<FlowStepResult> BeginAsync(string flowId, object opts, CancellationToken ct)
        {
            // The store is not checked first, so reusing a flowId overwrites whatever was saved
            // under it once the run ends.
            var state = new FlowState { FlowId = flowId, StepId = _beginStepId, Reason = FlowStepReason.BeginCalled };
            return RunAsync(state, opts, ct);
        }

        public async Task<FlowStepResult> ContinueAsync(string flowId, CancellationToken ct)
        {
            var state = await GetFlowStateAsync(flowId);
            // Only a Waiting state may continue; Complete and Cancelled flows throw here. StepId
            // is left as saved, so the waiting step runs again.
            if (state == null || state.Status != FlowStepExecutionStatus.Waiting)
            {
                throw new Exception($"{nameof(ContinueAsync)}: 工作流不存在或未处于等待状态(flowId = {flowId})！");
            }

            state.Reason = FlowStepReason.ContinueCalled;
            // Resumed runs never receive options.
            return await RunAsync(state, null, ct);
        }

        /// <summary>
        /// 依次执行步骤，直到没有下一步，然后保存状态
        /// </summary>
        async Task<FlowStepResult> RunAsync(FlowState state, object opts, CancellationToken ct)
        {
            while (true)
            {
                var step = _steps.Find(state.StepId);
                if (step == null)
                {
                    throw new Exception($"{nameof(RunAsync)}: 未找到步骤(stepId = {state.StepId})！");
                }

                var result = await step.ExecuteAsync(this, state, opts, ct);
                // The state takes the result's reason, so the following step can see how it was
                // entered. For example, after Next it sees NextCalled.
                state.Status = result.Status;
                state.Reason = result.Reason;
                if (result.NextStepId == null)
                {
                    // State is saved only here. Intermediate steps are not persisted, and an
                    // exception mid-run leaves the previous saved state as it was.
                    await SaveFlowStateAsync(state);
                    return result;
                }

                state.StepId = result.NextStepId;
                // The new step starts as not yet run, while Reason keeps the previous result's
                // value.
                state.Status = FlowStepExecutionStatus.Empty;
                // Only the first step of a BeginAsync run sees the options.
                opts = null;
            }
        }

        public virtual Task<bool> SaveFlowStateAsync(FlowState state)
        {
            return Store.SaveStateAsync(this.Name, state);
        }
    }
}
