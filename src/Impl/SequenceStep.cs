/*
 * Adapts a delegate or an ISequenceAction into a FlowStep. Each execution wraps the flow, state
 * and options in a new SequenceStepContext and returns the action's result unchanged.
 */
using CalbeTia.Flow.Abstraction;
using CalbeTia.Flow.Builder;
using System.Threading;
using System.Threading.Tasks;

namespace CalbeTia.Flow.Impl
{
    /// <summary>
    /// 顺序活动步骤
    /// </summary>
    public class SequenceStep : FlowStep
    {
        readonly SequenceAction _action;

        /// <summary>
        /// 使用委派函数创建步骤
        /// </summary>
        public SequenceStep(string stepId, SequenceAction action) : base(stepId)
        {
            _action = action;
        }

        /// <summary>
        /// 使用 ISequenceAction 创建步骤
        /// </summary>
        public SequenceStep(string stepId, ISequenceAction action) : this(stepId, action.ExecuteAsync)
        {
        }

        public override Task<FlowStepResult> ExecuteAsync(IFlow flow, FlowState state, object opts, CancellationToken ct)
        {
            // The context's State is the same object RunAsync mutates and saves. Writes to
            // ctx.State.Data are therefore persisted when the run stops.
            return _action(new SequenceStepContext(flow, state, opts), ct);
        }
    }
}
