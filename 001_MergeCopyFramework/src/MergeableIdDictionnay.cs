/*
 * Finds and caches, per pair of runtime target and source types, the id type V that both declare
 * through IMergeableCopy<V>. GetMergeableIdType checks the cache; otherwise it validates the pair
 * and stores the result. Failures throw before TryAdd, so only valid pairs are cached, and an
 * error repeats on every call. Keys put the target first, the reverse of ContractDictonnary.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using MergeCopyFramework.Exceptions;

namespace MergeCopyFramework
{
    public class MergeableIdDictionnay
    {
        private readonly ConcurrentDictionary<string, Type> _dictionary = new ConcurrentDictionary<string, Type>();
        
        public Type GetMergeableIdType(object target, object source)
        {
            // The null-conditional calls let a null argument reach InternalGetMergeableIdType,
            // which then throws NullTargetException or NullSourceException.
            string key = CreateKey(target?.GetType(), source?.GetType());
            if (_dictionary.ContainsKey(key))
            {
                Type type;
                _dictionary.TryGetValue(key, out type);
                return type;
            }
            Type mergeableIdType = InternalGetMergeableIdType(target, source);
            _dictionary.TryAdd(key, mergeableIdType);
            return mergeableIdType;
        }

        private string CreateKey(Type t1, Type t2)
        {
            return t1 + "-" + t2;
        }

        private Type InternalGetMergeableIdType(object target, object source)
        {
            if (target == null)
                throw new NullTargetException();

            if (source == null)
                throw new NullSourceException();

            // The lookup is by generic name, so a type implementing IMergeableCopy<> with two
            // different arguments makes GetInterface throw AmbiguousMatchException.
            Type sourceInterface = source.GetType().GetInterface(typeof(IMergeableCopy<>).Name);
            Type targetInterface = target.GetType().GetInterface(typeof(IMergeableCopy<>).Name);

            if (sourceInterface == null)
                throw new InterfaceNotImplementedException(source.GetType().Name);
            if (targetInterface == null)
                throw new InterfaceNotImplementedException(target.GetType().Name);

            var sourceIdType = sourceInterface.GetGenericArguments().First();
            var targetIdType = targetInterface.GetGenericArguments().First();

            // Only an exact type match passes: int on one side and long on the other is rejected.
            if (sourceIdType != targetIdType)
                throw new MergeIdTypeNotEqualException();

            return sourceIdType;
        }
    }
}
