/*
 * Converts a state value to TTarget: a JSON object is deserialized, and anything else is cast
 * directly.
 */
using Newtonsoft.Json.Linq;
using System;

namespace CalbeTia.Flow.Abstraction
{
    public class DefaultTargetObjectConverter<TTarget> : IStateObjectConverter<TTarget>
    {
        #region IStateObjectConverter<TTarget> Members

        public virtual TTarget Convert(object src)
        {
            if (src is JObject jObj)
            {
                return jObj.ToObject<TTarget>();
            }

            // A value of an unrelated type throws InvalidCastException here.
            return (TTarget)src;
        }

        #endregion
    }
}
