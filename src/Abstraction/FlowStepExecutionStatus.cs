namespace CalbeTia.Flow.Abstraction
{
    /// <summary>
    /// 步骤执行状态
    /// </summary>
    public enum FlowStepExecutionStatus
    {
        /// <summary>
        /// 准备执行
        /// </summary>
        Empty = 0,

        /// <summary>
        /// 等待继续
        /// </summary>
        Waiting = 1,

        /// <summary>
        /// 完成
        /// </summary>
        Complete = 2,

        /// <summary>
        /// 取消
        /// </summary>
        Cancelled = 3,
    }
}
