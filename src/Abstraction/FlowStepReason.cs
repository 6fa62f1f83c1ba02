namespace CalbeTia.Flow.Abstraction
{
    /// <summary>
    /// 引起步骤执行状态改变的原因(项)
    /// </summary>
    public enum FlowStepReason
    {
        /// <summary>
        /// 调用 Begin 方法
        /// </summary>
        BeginCalled = 0,

        /// <summary>
        /// 调用 Continue 方法
        /// </summary>
        ContinueCalled = 1,

        /// <summary>
        /// 调用 End 方法
        /// </summary>
        EndCalled = 2,

        /// <summary>
        /// 调用 Replace 方法
        /// </summary>
        ReplaceCalled = 3,

        /// <summary>
        /// 调用 Cancel 方法
        /// </summary>
        CancelCalled = 4,

        /// <summary>
        /// 调用 Next 方法
        /// </summary>
        NextCalled = 5,
    }
}
