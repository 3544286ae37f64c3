/*
 * Base exception for the framework's merge errors. CopyProperty uses the message-and-inner
 * constructor to wrap reflection failures during a property copy. The protected constructor
 * supports serialization.
 */
using System;
using System.Runtime.Serialization;

namespace MergeCopyFramework.Exceptions
{
    [Serializable]
    public class MergeCopyException: Exception
    {
        public MergeCopyException()
        {
        }

        public MergeCopyException(string message)
            : base(message)
        {
        }

        public MergeCopyException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected MergeCopyException(
          SerializationInfo info,
          StreamingContext context)
            : base(info, context)
        {
        }
    }
}
