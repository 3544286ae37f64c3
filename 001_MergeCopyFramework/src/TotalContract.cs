/*
 * Flattens all shared-interface contracts of one type pair into the ordered list of
 * source/destination property pairs that a merge walks. Destination properties are gathered from
 * each contract's destination side. Each is matched to the source property with the same
 * PropertyId, meaning the same interface name and property name. Ordering uses only the
 * destination class's MergeCopyAttribute. The list is built once per type pair and cached by
 * ContractDictonnary.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MergeCopyFramework
{
    public class TotalContract
    {
        private readonly List<CommonContract> _commonContracts = new List<CommonContract>();
        private readonly List<PropertyInfoTuple> _orderedProperties = new List<PropertyInfoTuple>();

        public TotalContract(IEnumerable<CommonContract> commonContracts)
        {
            _commonContracts.AddRange(commonContracts);

            var destinationProperties = new List<ContractProperty>();
            var sourcePropertyDictionnary = new Dictionary<string, PropertyInfo>();
        
            foreach (CommonContract contract in commonContracts)
            {
                destinationProperties.AddRange(contract.Destination.GetProperties());
                foreach (var sourceProp in contract.Source.GetProperties())
                    sourcePropertyDictionnary.Add(sourceProp.PropertyId, sourceProp.PropertyInfo);
            }
            
            // Three bands: attributed non-StackBottom properties by Order, then unattributed ones
            // in gathering order, then StackBottom ones by Order; OrderBy is stable. Example: A
            // Order 2, B Order 1, C unattributed and D StackBottom Order 0 are copied as B, A, C,
            // D.
            _orderedProperties.AddRange(destinationProperties.Where(a => a.MergeCopyAttribute != null && !a.MergeCopyAttribute.StackBottom).OrderBy(b => b.MergeCopyAttribute.Order)
                .Select(
                    (c =>
                     new PropertyInfoTuple(sourcePropertyDictionnary[c.PropertyId],c.PropertyInfo)))
                     );
            
            // The dictionary lookup throws KeyNotFoundException if no source property has the same
            // PropertyId.
            _orderedProperties.AddRange(destinationProperties.Where(a => a.MergeCopyAttribute == null)
                .Select(
                    (c =>
                     new PropertyInfoTuple(sourcePropertyDictionnary[c.PropertyId], c.PropertyInfo)))
                     );

            _orderedProperties.AddRange(destinationProperties.Where(a => a.MergeCopyAttribute != null && a.MergeCopyAttribute.StackBottom).OrderBy(b => b.MergeCopyAttribute.Order)
                .Select(
                    (c =>
                     new PropertyInfoTuple(sourcePropertyDictionnary[c.PropertyId], c.PropertyInfo)))
                     );
        }

        public IEnumerable<PropertyInfoTuple> GetOrderedDestinationProperties()
        {
            return _orderedProperties;
        }
    }
}
