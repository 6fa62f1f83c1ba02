namespace CalbeTia.Flow.Abstraction
{
    /// <summary>
    /// 步骤执行结果
    /// </summary>
    public class FlowStepResult
    {
        /// <summary>
        /// 步骤执行状态
        /// </summary>
        public FlowStepExecutionStatus Status { get; set; }

        /// <summary>
        /// 引起状态改变的原因
        /// </summary>
        public FlowStepReason Reason { get; set; }

        /// <summary>
        /// 下一个执行的步骤ID，工作流停止时为 null
        /// </summary>
        public string NextStepId { get; set; }
    }
}
