using System.Collections.Generic;

namespace CalbeTia.Flow.Abstraction
{
    /// <summary>
    /// 工作流状态
    /// </summary>
    public class FlowState
    {
        /// <summary>
        /// 工作流ID
        /// </summary>
        public string FlowId { get; set; }

        /// <summary>
        /// 当前步骤ID(加入步骤集合时所用的ID)
        /// </summary>
        public string StepId { get; set; }

        /// <summary>
        /// 当前步骤执行状态
        /// </summary>
        public FlowStepExecutionStatus Status { get; set; }

        /// <summary>
        /// 引起状态改变的原因
        /// </summary>
        public FlowStepReason Reason { get; set; }

        /// <summary>
        /// 状态数据字典
        /// </summary>
        public IDictionary<string, object> Data { get; set; } = new Dictionary<string, object>();
    }
}
