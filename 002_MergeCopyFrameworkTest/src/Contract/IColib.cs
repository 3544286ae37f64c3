/*
 * Contract with code and label strings, extending IMergeableCopy over Guid.
 */
using System;

namespace MergeCopyFramework.Test.Contract
{
    public interface IColib : IMergeableCopy<Guid>
    {
        string Code { get; set; }
        string Libelle { get; set; }
    }
}
