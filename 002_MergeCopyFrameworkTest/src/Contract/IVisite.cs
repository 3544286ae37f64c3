/*
 * Visit contract linking one Medecin whose type must implement IMedecin.
 */
using System;

namespace MergeCopyFramework.Test.Contract
{
    public interface IVisite<TMedecin> : IMergeableCopy<Guid>
        where TMedecin : IMedecin
    {
        TMedecin Medecin { get; set; }
    }
}
