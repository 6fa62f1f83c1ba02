using CalbeTia.Flow.Abstraction;
using System.Threading;
using System.Threading.Tasks;

namespace CalbeTia.Flow.Impl
{
    /// <summary>
    /// 委派函数 - 顺序活动类 SequenceAction 专用签名
    /// </summary>
    /// <param name="stepContext"></param>
    /// <param name="ct"></param>
    /// <returns></returns>
    public delegate Task<FlowStepResult> SequenceAction(SequenceStepContext stepContext, CancellationToken ct);
}
