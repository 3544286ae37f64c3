/*
 * Address contract with street, postal code and city strings, extending IMergeableCopy over Guid.
 */
using System;

namespace MergeCopyFramework.Test.Contract
{
    public interface IAdresse : IMergeableCopy<Guid>
    {
        string Rue { get; set; }
        string CodePostale { get; set; }
        string Ville { get; set; }
    }
}
