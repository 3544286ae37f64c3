/*
 * Holds the two reflection caches that one merge pass needs: the property contract for each type
 * pair and the MergeId type for each type pair. The argument order differs between them: contracts
 * take source first, id types take target first.
 */
using System;
using System.Collections.Concurrent;
using MergeCopyFramework.Exceptions;

namespace MergeCopyFramework
{
    public class CacheMergeCopy
    {
        private readonly ContractDictonnary _totalContractDictonnary = new ContractDictonnary();
        private readonly MergeableIdDictionnay _mergeableIdDictionnay = new MergeableIdDictionnay();

        public TotalContract GetTotalContract(object source, object target)
        {
            return _totalContractDictonnary.GetContract(source, target);
        }

        public Type GetMergeableIdType(object target, object source)
        {
            return _mergeableIdDictionnay.GetMergeableIdType(target, source);
        }
    }
}
