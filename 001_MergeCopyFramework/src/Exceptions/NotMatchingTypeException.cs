/*
 * Raised by CopyCollection when a non-mergeable source collection is not an instance of the
 * destination collection's runtime type, so it cannot be assigned as is. It derives directly from
 * Exception rather than MergeCopyException, so a handler that catches only MergeCopyException does
 * not catch it. The other constructors accept a free-form message.
 */
using System;
using System.Runtime.Serialization;

namespace MergeCopyFramework.Exceptions
{
    [Serializable]
    public class NotMatchingTypeException : Exception
    {
        
        public NotMatchingTypeException(Type sourceType, Type targetType)
            : base(string.Format("Les types de données {0} et {1} sont différents alors qu'ils ne supportent pas l'interface IMergeableCopy<>." +
                                 " Pour remédier à la situation, faite en sorte que ces deux contrats implémentent IMergeableCopy<> ou mettez les du même type.",
                                  sourceType, targetType))
        {
        }

        public NotMatchingTypeException(string message)
            : base(message)
        {
        }

        public NotMatchingTypeException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected NotMatchingTypeException(
          SerializationInfo info,
          StreamingContext context)
            : base(info, context)
        {
        }
    }
}
