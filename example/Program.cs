/*
 * Builds a two-step flow over an in-memory state store. For each command-line argument, it starts
 * one flow instance, resumes it, and prints each call's result together with the state saved
 * afterwards.
 */
using CalbeTia.Flow.Abstraction;
using CalbeTia.Flow.Impl;
using System;
using System.ComponentModel.Design;
using System.Threading;
using System.Threading.Tasks;

var services = new ServiceContainer();
services.AddService(typeof(IFlowStateStore), new MemoryFlowStateStore());
var steps = new FlowStepSet(services);
steps.Add(new SequenceStep("receive", (ctx, ct) =>
{
    // Opts is only set when a step is reached from BeginAsync, so here it is the parsed argument.
    ctx.State.Data["amount"] = ctx.Opts;
    return Task.FromResult(ctx.Next("confirm"));
}));
// 首次进入时等待，被 ContinueAsync 再次执行时结束
steps.Add(new SequenceStep("confirm", (ctx, ct) =>
    Task.FromResult(ctx.State.Reason == FlowStepReason.ContinueCalled ? ctx.End() : ctx.Wait())));
// The flow always starts at "receive". "confirm" is reached only through the Next result.
var flow = new SequenceFlow("order", steps, "receive");
var amount = new DefaultTargetObjectConverter<long>();

foreach (var arg in args)
{
    var flowId = "order-" + arg;
    // With argument 5 this prints "order-5 begin: Waiting NextCalled, step confirm, amount 5".
    // Wait copies the reason that receive's Next left in the state.
    await Print("begin", await flow.BeginAsync(flowId, long.Parse(arg), CancellationToken.None));
    // The resumed "confirm" now sees ContinueCalled and ends, so this prints "Complete EndCalled"
    // with the step still confirm.
    await Print("continue", await flow.ContinueAsync(flowId, CancellationToken.None));

    async Task Print(string call, FlowStepResult result)
    {
        // The printed state is the store's deserialized copy, not the object that RunAsync worked
        // on.
        var state = await flow.GetFlowStateAsync(flowId);
        Console.WriteLine($"{flowId} {call}: {result.Status} {result.Reason}, step {state.StepId}, amount {amount.Convert(state.Data["amount"])}");
    }
}
