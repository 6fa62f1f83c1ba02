/*
 * Gives a running step its flow, the live FlowState and the begin options. It also builds the
 * FlowStepResult values that steer RunAsync: a non-null NextStepId keeps the run going, and a null
 * one stops it and saves.
 */
using CalbeTia.Flow.Abstraction;

namespace CalbeTia.Flow.Impl
{
    /// <summary>
    /// 顺序步骤执行上下文
    /// </summary>
    public class SequenceStepContext
    {
        /// <summary>
        /// 创建上下文
        /// </summary>
        public SequenceStepContext(IFlow flow, FlowState state, object opts)
        {
            this.Flow = flow;
            this.State = state;
            this.Opts = opts;
        }

        public IFlow Flow { get; private set; }

        public FlowState State { get; private set; }

        /// <summary>
        /// BeginAsync 传入的数据，其他情况为 null
        /// </summary>
        public object Opts { get; private set; }

        /// <summary>
        /// 完成本步骤，接着执行指定步骤
        /// </summary>
        public FlowStepResult Next(string stepId)
        {
            // RunAsync moves to stepId, and that step sees NextCalled as the state's reason.
            return new FlowStepResult { Status = FlowStepExecutionStatus.Complete, Reason = FlowStepReason.NextCalled, NextStepId = stepId };
        }

        /// <summary>
        /// 以指定步骤替代本步骤执行
        /// </summary>
        public FlowStepResult Replace(string stepId)
        {
            // Behaves the same as Next except for the ReplaceCalled reason. The following step can
            // tell it was entered by replacement, and the saved StepId ends up as the
            // replacement's ID.
            return new FlowStepResult { Status = FlowStepExecutionStatus.Complete, Reason = FlowStepReason.ReplaceCalled, NextStepId = stepId };
        }

        /// <summary>
        /// 结束工作流
        /// </summary>
        public FlowStepResult End()
        {
            // With no NextStepId, the run stops and saves with StepId still on this step.
            return new FlowStepResult { Status = FlowStepExecutionStatus.Complete, Reason = FlowStepReason.EndCalled };
        }

        /// <summary>
        /// 取消工作流
        /// </summary>
        public FlowStepResult Cancel()
        {
            // A Cancelled flow is no longer Waiting, so a later ContinueAsync on it throws.
            return new FlowStepResult { Status = FlowStepExecutionStatus.Cancelled, Reason = FlowStepReason.CancelCalled };
        }

        /// <summary>
        /// 等待 ContinueAsync 再次执行本步骤
        /// </summary>
        public FlowStepResult Wait()
        {
            // Keeps the state's current reason, so after Begin, Next and Wait the result reads
            // Waiting/NextCalled. ContinueAsync then sets ContinueCalled, which lets the rerun
            // step tell it was resumed.
            return new FlowStepResult { Status = FlowStepExecutionStatus.Waiting, Reason = this.State.Reason };
        }
    }
}
