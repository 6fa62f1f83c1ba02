/*
 * Runs one sequence step's work from its context, yielding a step result asynchronously.
 */
using CalbeTia.Flow.Abstraction;
using CalbeTia.Flow.Impl;
using System.Threading;
using System.Threading.Tasks;

namespace CalbeTia.Flow.Builder
{
    public interface ISequenceAction
    {
        Task<FlowStepResult> ExecuteAsync(SequenceStepContext ctx, CancellationToken ct);
    }
}
