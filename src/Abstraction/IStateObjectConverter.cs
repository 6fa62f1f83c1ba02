using System;

namespace CalbeTia.Flow.Abstraction
{
    /// <summary>
    /// 状态数据字典转换器
    /// </summary>
    /// <typeparam name="TTarget"></typeparam>
    public interface IStateObjectConverter<TTarget>
    {
        /// <summary>
        /// 将指定的状态数据转换为其他类型，或将数据转换为指定类型
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        TTarget Convert(object src);
    }
}
