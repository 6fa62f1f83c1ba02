using System.Threading.Tasks;

namespace CalbeTia.Flow.Abstraction
{
    /// <summary>
    /// 描述工作流保存存储约定
    /// </summary>
    public interface IFlowStateStore
    {
        /// <summary>
        /// 使用指定的 flowId 加载工作流状态，若不存在则返回 null
        /// </summary>
        /// <param name="flowId"></param>
        /// <returns></returns>
        Task<FlowState> LoadStateAsync(string flowId);

        /// <summary>
        /// 使用指定的工作流名称和 flowId 保存工作流状态
        /// </summary>
        /// <param name="flowName">工作流名称</param>
        /// <param name="state"></param>
        /// <returns></returns>
        Task<bool> SaveStateAsync(string flowName, FlowState state);

        /// <summary>
        /// 删除指定 flowId 的工作流状态
        /// </summary>
        /// <param name="flowId"></param>
        /// <returns></returns>
        Task<bool> ClearStateAsync(string flowId);
    }
}
