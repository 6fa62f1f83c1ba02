/*
 * Keeps each flow's state as a JSON string keyed by flow ID. Every load therefore returns a fresh
 * object, and changes to it reach the store only through another save.
 */
using CalbeTia.Flow.Abstraction;
using Newtonsoft.Json;
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace CalbeTia.Flow.Impl
{
    /// <summary>
    /// 内存工作流状态存储(以 JSON 文本保存)
    /// </summary>
    public class MemoryFlowStateStore : IFlowStateStore
    {
        readonly ConcurrentDictionary<string, string> _states = new ConcurrentDictionary<string, string>();

        public Task<FlowState> LoadStateAsync(string flowId)
        {
            // An unknown flow ID yields null rather than an exception.
            return Task.FromResult(_states.TryGetValue(flowId, out string json) ? JsonConvert.DeserializeObject<FlowState>(json) : null);
        }

        public Task<bool> SaveStateAsync(string flowName, FlowState state)
        {
            // The key is state.FlowId, so saving again under the same ID replaces the earlier
            // text.
            _states[state.FlowId] = JsonConvert.SerializeObject(state);
            return Task.FromResult(true);
        }

        public Task<bool> ClearStateAsync(string flowId)
        {
            // Returns false when nothing was stored under that ID.
            return Task.FromResult(_states.TryRemove(flowId, out _));
        }
    }
}
