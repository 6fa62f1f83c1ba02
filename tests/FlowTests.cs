/*
 * xUnit tests that run SequenceFlow over a MemoryFlowStateStore held by the test class. They cover
 * wait and continue, replace then cancel, refusals of ContinueAsync, clearing stored state, and
 * FlowStepSet's ID checks.
 */
using CalbeTia.Flow.Abstraction;
using CalbeTia.Flow.Builder;
using CalbeTia.Flow.Impl;
using System;
using System.ComponentModel.Design;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

public class FlowTests
{
    public class Order
    {
        public int Amount { get; set; }
    }

    /// <summary>
    /// Stores the begin options under "order" and moves on to "confirm".
    /// </summary>
    class Receive : ISequenceAction
    {
        public Task<FlowStepResult> ExecuteAsync(SequenceStepContext ctx, CancellationToken ct)
        {
            ctx.State.Data["order"] = ctx.Opts;
            return Task.FromResult(ctx.Next("confirm"));
        }
    }

    readonly MemoryFlowStateStore _store = new MemoryFlowStateStore();
    readonly FlowStepSet _steps;
    readonly CancellationToken _ct = CancellationToken.None;

    public FlowTests()
    {
        var services = new ServiceContainer();
        services.AddService(typeof(IFlowStateStore), _store);
        _steps = new FlowStepSet(services);
        _steps.Add(new SequenceStep("receive", new Receive()));
        // This step's own ID is "check", but it is registered under "confirm". Flows reach it by
        // "confirm", and Find("check") returns null.
        _steps.Add("confirm", new SequenceStep("check", (ctx, ct) =>
            Task.FromResult(ctx.State.Reason == FlowStepReason.ContinueCalled ? ctx.End() : ctx.Wait())));
        _steps.Add(new SequenceStep("replace", (ctx, ct) => Task.FromResult(ctx.Replace("cancel"))));
        // Cancels only when entered by Replace with the options already cleared. Begun directly,
        // it sees BeginCalled and ends.
        _steps.Add(new SequenceStep("cancel", (ctx, ct) =>
            Task.FromResult(ctx.State.Reason == FlowStepReason.ReplaceCalled && ctx.Opts == null ? ctx.Cancel() : ctx.End())));
    }

    SequenceFlow Flow(string beginStepId)
    {
        return new SequenceFlow("test", _steps, beginStepId);
    }

    [Fact]
    public async Task BeginWaitsAndContinueEnds()
    {
        var flow = Flow("receive");
        var result = await flow.BeginAsync("f1", new Order { Amount = 120 }, _ct);
        // The result carries NextCalled because Wait copies the reason that receive's Next set.
        Assert.Equal((FlowStepExecutionStatus.Waiting, FlowStepReason.NextCalled), (result.Status, result.Reason));
        var state = await flow.GetFlowStateAsync("f1");
        Assert.Equal(("confirm", FlowStepExecutionStatus.Waiting), (state.StepId, state.Status));
        // The stored Order comes back from the JSON store rather than as the instance passed in,
        // so it is read through the converter.
        Assert.Equal(120, new DefaultTargetObjectConverter<Order>().Convert(state.Data["order"]).Amount);

        result = await flow.ContinueAsync("f1", _ct);
        Assert.Equal((FlowStepExecutionStatus.Complete, FlowStepReason.EndCalled), (result.Status, result.Reason));
        // The saved status follows the End result.
        Assert.Equal(FlowStepExecutionStatus.Complete, (await flow.GetFlowStateAsync("f1")).Status);
    }

    [Fact]
    public async Task ReplaceRunsInPlaceAndCancelStops()
    {
        // "replace" gets "opts" and returns Replace("cancel"). RunAsync clears opts, so "cancel"
        // sees ReplaceCalled with null options and cancels.
        var result = await Flow("replace").BeginAsync("f2", "opts", _ct);
        Assert.Equal((FlowStepExecutionStatus.Cancelled, FlowStepReason.CancelCalled), (result.Status, result.Reason));
        // The saved StepId is the replacing step, not "replace".
        Assert.Equal("cancel", (await _store.LoadStateAsync("f2")).StepId);
    }

    [Fact]
    public async Task ContinueIsRefusedUnlessWaiting()
    {
        var flow = Flow("receive");
        await flow.BeginAsync("done", null, _ct);
        // Continuing completes this flow, so the next continue must be refused.
        await flow.ContinueAsync("done", _ct);
        await Assert.ThrowsAsync<Exception>(() => flow.ContinueAsync("done", _ct));
        // This flow stops Cancelled, which is also not Waiting.
        await Flow("replace").BeginAsync("cancelled", null, _ct);
        await Assert.ThrowsAsync<Exception>(() => flow.ContinueAsync("cancelled", _ct));
        // An unknown ID loads null and is refused.
        await Assert.ThrowsAsync<Exception>(() => flow.ContinueAsync("unknown", _ct));
        // A missing begin step throws inside RunAsync, before anything is saved.
        await Assert.ThrowsAsync<Exception>(() => Flow("missing").BeginAsync("f3", null, _ct));
    }

    [Fact]
    public async Task ClearStateRemovesState()
    {
        var flow = Flow("receive");
        await flow.BeginAsync("f4", null, _ct);
        Assert.True(await _store.ClearStateAsync("f4"));
        Assert.Null(await flow.GetFlowStateAsync("f4"));
        // A second clear finds nothing and returns false.
        Assert.False(await _store.ClearStateAsync("f4"));
    }

    [Fact]
    public void FlowStepSetChecksIds()
    {
        // Adding a second step under an existing ID throws.
        Assert.Throws<Exception>(() => _steps.Add(new SequenceStep("receive", new Receive())));
        Assert.Equal("step", Assert.Throws<ArgumentNullException>(() => _steps.Add((FlowStep)null)).ParamName);
        // An empty ID is rejected with ArgumentNullException rather than returning null.
        Assert.Throws<ArgumentNullException>(() => _steps.Find(""));
        Assert.Null(_steps.Find("check"));
    }
}
