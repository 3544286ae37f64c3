using System;
using System.Collections.Concurrent;
using MergeCopyFramework.Exceptions;

namespace MergeCopyFramework
{
    /// <summary>
    /// Shared caches of contracts and merge-id types, keyed by the runtime source and target type
    /// pair, so reflection runs once per pair.
    /// </summary>
    public class CacheMergeCopy
    {
        private readonly ContractDictonnary _totalContractDictonnary = new ContractDictonnary();
        private readonly MergeableIdDictionnay _mergeableIdDictionnay = new MergeableIdDictionnay();

        public TotalContract GetTotalContract(object source, object target)
        {
            return _totalContractDictonnary.GetContract(source, target);
        }

        /// <summary>
        /// The first argument is passed on as the cache's source parameter, which in turn hands it
        /// to the lookup as its target.
        /// </summary>
        public Type GetMergeableIdType(object source, object dest)
        {
            return _mergeableIdDictionnay.GetMergeableIdType(source, dest);
        }
    }
}
