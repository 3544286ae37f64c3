/*
 * Records one interface property together with the MergeCopyAttribute found on the concrete type,
 * plus an id that links the source and destination sides.
 */
using System.Reflection;

namespace MergeCopyFramework
{
    public class ContractProperty
    {
        private readonly PropertyInfo _propertyInfo;
        private readonly MergeCopyAttribute _mergeCopyAttribute;
        private string _propertyId;

        public ContractProperty(PropertyInfo propertyInfo, MergeCopyAttribute mergeCopyAttribute)
        {
            _propertyInfo = propertyInfo;
            _mergeCopyAttribute = mergeCopyAttribute;
            // The PropertyInfo here is the interface member, so both sides get the same id, e.g.
            // "IOrder - Total". TotalContract matches on it.
            _propertyId = propertyInfo.DeclaringType.Name + " - " + propertyInfo.Name;
        }

        public string PropertyId { get { return _propertyId; } }
        public PropertyInfo PropertyInfo { get { return _propertyInfo; } }
        public MergeCopyAttribute MergeCopyAttribute { get { return _mergeCopyAttribute; } }
    }
}
