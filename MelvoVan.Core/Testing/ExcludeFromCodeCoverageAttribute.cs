using System;

namespace MelvoVan.Core.Testing
{
    /// <summary>
    /// Indicates that the code coverage logic should ignore the
    /// decorated type, property, method or constructor. The code
    /// is still executed during test runs but it is just skipped
    /// during the computation of the code coverage percentages.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor
                    | AttributeTargets.Method
                    | AttributeTargets.Property
                    | AttributeTargets.Event
                    | AttributeTargets.Class
                    | AttributeTargets.Struct,
        AllowMultiple = false, Inherited = false)]
    public sealed class ExcludeFromCodeCoverageAttribute : Attribute
    {
    }
}
