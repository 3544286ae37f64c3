/*
 * Builds and caches the TotalContract that drives property copying, one per pair of runtime source
 * and target types. GetContract looks up a key made from both type names. On a miss, it pairs the
 * interfaces both types share into CommonContracts and wraps them in a new TotalContract. The
 * cache is shared through CacheMergeCopy. Two threads that miss at once may each build a contract,
 * and only the first TryAdd is stored.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MergeCopyFramework.Exceptions;

namespace MergeCopyFramework
{
    public class ContractDictonnary
    {
        private readonly ConcurrentDictionary<string, TotalContract> _dictionary = new ConcurrentDictionary<string, TotalContract>();

        public TotalContract GetContract(object source, object target)
        {
            // Type.ToString gives full names, so source A and target B key as "NsA.A-NsB.B", which
            // is a different entry from the reverse pair.
            string key = CreateKey(source.GetType(), target.GetType());
            if (_dictionary.ContainsKey(key))
            {
                TotalContract totalContract;
                _dictionary.TryGetValue(key, out totalContract);
                return totalContract;
            }
            var totalContractNoCache = new TotalContract(GetCommonContract(source, target));
            _dictionary.TryAdd(key, totalContractNoCache);
            return totalContractNoCache;
        }

        private string CreateKey(Type type1, Type type2)
        {
            return type1 + "-" + type2;
        }

        private IEnumerable<CommonContract> GetCommonContract(object source, object target)
        {
            // GetInterfaces also returns interfaces inherited through base classes or other
            // interfaces, so each of those becomes its own contract.
            Type[] sourceInterfaces = source.GetType().GetInterfaces();
            Type[] targetInterfaces = target.GetType().GetInterfaces();

            // Both lists are sorted by Name, then Namespace, so that index i in each refers to the
            // same interface.
            List<Type> sourceIntervfaceIntersected = sourceInterfaces.Intersect(targetInterfaces, new ContractComparer()).OrderBy(a => a.Name).ThenBy(a => a.Namespace).ToList();
            List<Type> destinationInterfaceIntersected = targetInterfaces.Intersect(sourceInterfaces, new ContractComparer()).OrderBy(a => a.Name).ThenBy(a => a.Namespace).ToList();

            // Pairing by index below is valid only when both sorted lists have the same length.
            if (sourceIntervfaceIntersected.Count() != destinationInterfaceIntersected.Count())
                throw new ContractCountException();

            var contracts = new List<CommonContract>();
            // Each side is resolved against its own concrete type, and InterfaceContract throws if
            // that type lacks one of the interface's properties.
            for (int i = 0; i < sourceIntervfaceIntersected.Count(); i++)
                contracts.Add(new CommonContract(new InterfaceContract(sourceIntervfaceIntersected[i], source.GetType()), new InterfaceContract(destinationInterfaceIntersected[i], target.GetType())));
            return contracts;
        }
    }
}
