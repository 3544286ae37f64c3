/*
 * Treats two types as equal when their namespace plus simple name match, so assembly and generic
 * arguments are ignored.
 */
using System;
using System.Collections.Generic;

namespace MergeCopyFramework
{
    public class ContractComparer : IEqualityComparer<Type>
    {
        public bool Equals(Type x, Type y)
        {
            return x.Namespace + x.Name == y.Namespace + y.Name;
        }

        public int GetHashCode(Type obj)
        {
            return (obj.Namespace + obj.Name).GetHashCode();
        }
    }
}
