using System;
using System.Threading;
using System.Threading.Tasks;

namespace CalbeTia.Flow.Abstraction
{
    /// <summary>
    /// 工作流定义
    /// </summary>
    public interface IFlow
    {
        /// <summary>
        /// 工作流名称
        /// </summary>
        string Name { get; }

        /// <summary>
        /// 外部依赖服务提供者
        /// </summary>
        IServiceProvider ServiceProvider { get; }

        #region // 公开接口 - 可被外部调用。

        /// <summary>
        /// 获取内部工作流状态 -- 请仅在真正需要的时候使用，以免破坏内部逻辑
        /// </summary>
        /// <param name="flowId"></param>
        /// <returns></returns>
        Task<FlowState> GetFlowStateAsync(string flowId);

        /// <summary>
        /// 开始执行工作流
        /// </summary>
        /// <param name="flowId"></param>
        /// <param name="opts">工作流开始之初，执行的逻辑所需数据</param>
        /// <param name="ct"></param>
        /// <returns></returns>
        Task<FlowStepResult> BeginAsync(string flowId, object opts, CancellationToken ct);

        /// <summary>
        /// 继续执行工作流
        /// </summary>
        /// <param name="flowId"></param>
        /// <param name="ct"></param>
        /// <returns></returns>
        Task<FlowStepResult> ContinueAsync(string flowId, CancellationToken ct);

        /// <summary>
        /// 保存工作流状态 -- 必要时可重写该方法以改变保存行为
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        Task<bool> SaveFlowStateAsync(FlowState state);

        #endregion
    }
}
