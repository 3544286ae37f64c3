using System;

namespace MergeCopyFramework.Test.Contract
{
    /// <summary>
    /// Non-generic base so other contracts can constrain on IMedecin alone.
    /// </summary>
    public interface IMedecin : IMergeableCopy<Guid>
    {
        string Nom { get; set; }
    }
}
