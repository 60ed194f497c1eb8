/*
 * A native C++ struct whose AssignFrom operator copies nothing, so assigning one instance to
 * another leaves the target unchanged.
 */
namespace std
{
        #region CLR-metadata

    [global::System.Runtime.CompilerServices.NativeCppClass()]
        internal unsafe struct OwnerSlot
        {
            #region Helper-metadata


            [global::System.Runtime.CompilerServices.SpecialName()]
            public static unsafe void AssignFrom(global::std.OwnerSlot* target, global::std.OwnerSlot* source)
            {
            }
            #endregion
        }
        #endregion
}
