/*
 * Raised by InterfaceContract when the concrete type has no property matching an interface member
 * by name. The message names that member and the type that was searched.
 */
using System;
using System.Reflection;

namespace MergeCopyFramework.Exceptions
{
    public class UnreachablePropertyInfoException : MergeCopyException
    {
        public UnreachablePropertyInfoException(PropertyInfo member, Type interfaceType)
            : base(CreateMessage(member, interfaceType))
        {
        }

        private static string CreateMessage(PropertyInfo member, Type interfaceType)
        {
            return string.Format("Impossible d'obtenir le propertyInfo '{0}' depuis l'objet destination '{1}'.", member, interfaceType);
        }
    }
}
