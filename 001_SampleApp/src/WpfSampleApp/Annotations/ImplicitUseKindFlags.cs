/*
 * Bit flags for kinds of implicit use, combined with bitwise OR.
 */
using System;

namespace WpfSampleApp.Annotations
{
    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Equals 7, from 1 | 2 | 4; value 8 is left out.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
        Access = 1,
        Assign = 2,
        InstantiatedWithFixedConstructorSignature = 4,
        InstantiatedNoFixedConstructorSignature = 8,
    }
}
