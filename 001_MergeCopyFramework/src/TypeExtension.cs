/*
 * Finds a property by name on a type, falling back to explicitly implemented interface properties
 * when the public lookup fails. GetPropertyInfoAdvanced checks arguments and tries GetProperty;
 * GetExplicitPropertyInfo then walks the base-type chain.
 */
using System;
using System.Linq;
using System.Reflection;

namespace MergeCopyFramework
{
    public static class TypeExtension
    {
        public static PropertyInfo GetPropertyInfoAdvanced(this Type targetType, string propertyName)
        {

            if (targetType == null) throw new ArgumentNullException("targetType");
            if (propertyName == null) throw new ArgumentNullException("propertyName");
            PropertyInfo propertyInfo = targetType.GetProperty(propertyName);
            if (propertyInfo != null)
                return propertyInfo;

            return GetExplicitPropertyInfo(targetType, propertyName);

        }


        private static PropertyInfo GetExplicitPropertyInfo(Type targetType, string a_propertyName)
        {
            
            // Recursion stops at object, or at null, which BaseType gives for interfaces.
            if (targetType == null || targetType == typeof(object))
                return null;
            var bindingFlags = BindingFlags.Instance |
                        BindingFlags.NonPublic |
                        BindingFlags.DeclaredOnly;

            // Explicit implementations have private, final getters; setter-only properties are
            // skipped.
            var list = targetType.GetProperties(bindingFlags)
                .Select(prop => new { prop, getAccessor = prop.GetGetMethod(true) })
                .Where(a => a.getAccessor != null && a.getAccessor.IsFinal && a.getAccessor.IsPrivate)
                .Select(a => a.prop)
                .ToList();
            // Matches the segment after the last dot, so "IMergeableCopy<Int32>.MergeId" matches
            // "MergeId"; the first match wins.
            var propertyInfo = list.FirstOrDefault(p => p.Name.Split('.').LastOrDefault() == a_propertyName);
            if (propertyInfo != null)
                return propertyInfo;


            return GetExplicitPropertyInfo(targetType.BaseType, a_propertyName);


            
        }
    }
}
