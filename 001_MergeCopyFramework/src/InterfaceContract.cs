/*
 * Describes how one interface maps onto one concrete type. For each property the interface
 * declares, it confirms the concrete type has a property of that name and captures that property's
 * MergeCopyAttribute. All the work happens once in the constructor, and GetProperties returns the
 * resulting list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MergeCopyFramework.Exceptions;

namespace MergeCopyFramework
{
    public class InterfaceContract
    {
        private readonly Type _interfaceType;
        private readonly Type _targetType;
        private readonly List<ContractProperty> _propertriesWithCopyAttribute = new List<ContractProperty>();
        
        public InterfaceContract(Type interfaceType, Type targetType)
        {
            if (interfaceType == null)
                throw new ArgumentNullException("interfaceType");

            _interfaceType = interfaceType;
            _targetType = targetType;

            // On an interface, GetProperties returns only the members it declares, not those of
            // interfaces it extends; those arrive through their own contracts.
            PropertyInfo[] members = interfaceType.GetProperties();
            foreach (var member in members)
            {
                PropertyInfo targetMemberInfo = targetType.GetPropertyInfoAdvanced(member.Name);
                if (targetMemberInfo == null)
                    throw new UnreachablePropertyInfoException(member, targetType);

                // The attribute is read from the concrete type's property, not from the interface,
                // without inheritance; if it is absent the result is null.
                var mergeCopyAttribute = targetMemberInfo.GetCustomAttributes(typeof(MergeCopyAttribute), false).FirstOrDefault() as MergeCopyAttribute;
                // Stores the interface member, so later reads and writes go through the interface
                // property.
                _propertriesWithCopyAttribute.Add(new ContractProperty(member, mergeCopyAttribute));
            }
        }

        public IEnumerable<ContractProperty> GetProperties()
        {
            return _propertriesWithCopyAttribute;
        }

        public Type TargetType { get { return _targetType; } }
        public Type InterfaceType { get { return _interfaceType; } }
    }
}
