using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using MergeCopyFramework.Exceptions;

namespace MergeCopyFramework
{
    /// <summary>
    /// Caches the shared IMergeableCopy&lt;&gt; type argument per runtime type pair.
    /// </summary>
    public class MergeableIdDictionnay
    {
        private readonly ConcurrentDictionary<string, Type> _dictionary = new ConcurrentDictionary<string, Type>();
        
        public Type GetMergeableIdType(object source, object dest)
        {
            string key = CreateKey(source?.GetType(), dest?.GetType());
            if (_dictionary.ContainsKey(key))
            {
                Type type;
                _dictionary.TryGetValue(key, out type);
                return type;
            }
            Type type1 = InternalGetMergeableIdType(source, dest);
            _dictionary.TryAdd(key, type1);
            return type1;
        }

        private string CreateKey(Type t1, Type t2)
        {
            return t1 + "-" + t2;
        }

        /// <summary>
        /// The parameters are named target and source, the reverse of the public method that calls
        /// them.
        /// </summary>
        private Type InternalGetMergeableIdType(object target, object source)
        {
            if (target == null)
                throw new NullTargetException();

            if (source == null)
                throw new NullSourceException();

            // GetInterface by name throws AmbiguousMatchException if a type implements
            // IMergeableCopy<> more than once.
            Type firstInterface = source.GetType().GetInterface(typeof(IMergeableCopy<>).Name);
            Type secondInterface = target.GetType().GetInterface(typeof(IMergeableCopy<>).Name);

            if (firstInterface == null)
                throw new InterfaceNotImplementedException(source.GetType().Name);
            if (secondInterface == null)
                throw new InterfaceNotImplementedException(target.GetType().Name);

            var firstType = firstInterface.GetGenericArguments().First();
            var secondType = secondInterface.GetGenericArguments().First();

            if (firstType != secondType)
                throw new MergeIdTypeNotEqualException();

            return firstType;
        }
    }
}
