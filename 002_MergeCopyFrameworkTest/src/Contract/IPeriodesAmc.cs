/*
 * Period contract with a single Nom string, extending IMergeableCopy over Guid.
 */
using System;

namespace MergeCopyFramework.Test.Contract
{
    public interface IPeriodesAmc : IMergeableCopy<Guid>
    {
        string Nom { get; set; }
    }
}
