/*
 * Optional per-property settings on the concrete class: Order sorts the copy steps, and
 * StackBottom moves the property after the unattributed ones.
 */
using System;

namespace MergeCopyFramework
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class MergeCopyAttribute : Attribute
    {
        public int Order { get; set; }
        public bool StackBottom { get; set; }
    }
}
