/*
 * Period contract holding one Nom string, also extending IMergeableCopy over Guid.
 */
using System;

namespace MergeCopyFramework.Test.Contract
{
    public interface IPeriodesAmo : IMergeableCopy<Guid>
    {
        string Nom { get; set; }
    }
}
