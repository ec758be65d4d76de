/*
 * Maps each IP2INTERPOLATIONS value to a display name looked up by numeric id through GetString.
 * GetString passes the id to another class's lookup and returns the result as object, so
 * GetInterpolationName casts it to string. Values without a case give null. The two helpers that
 * return constants share no state with this lookup.
 */
using IP2ViewModel;

namespace DrameDor.Common.DataSources
{
    internal static class InterpolationNames
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetInterpolationName(IP2INTERPOLATIONS interpolation)
        {
            switch (interpolation)
            {
                case IP2INTERPOLATIONS.NEAREST: return (string)GetString(6926);
                case IP2INTERPOLATIONS.LINEAR: return (string)GetString(6944);
                case IP2INTERPOLATIONS.CUBIC2P_BSPLINE: return (string)GetString(6960);
                case IP2INTERPOLATIONS.CUBIC2P_CATMULLROM: return (string)GetString(6994);
                case IP2INTERPOLATIONS.CUBIC2P_B05C03: return (string)GetString(7034);
                case IP2INTERPOLATIONS.LANCZOS: return (string)GetString(7066);
                case IP2INTERPOLATIONS.LANCZOS_SMOOTH: return (string)GetString(7084);
                case IP2INTERPOLATIONS.LANCZOS_ANTIALIAS: return (string)GetString(7116);
                // Any enum value not listed above, including an integer cast to the enum, returns
                // null, so callers must handle a missing name.
                default: return null;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetString(int id)
        {
            // Passes the id on unchanged and returns whatever that lookup gives back; the cast to
            // string happens in GetInterpolationName.
            return GNLMOCJGBDCGBMDKABJLMLFNKDHCIPNFPHFN.KDCBGDCBCAPMLPPKAJEJHDAMKOBGHJMHFHOJ.IPKPDNAAIIMNGNAIJCBMICEIOHNCJBCNFEJN(id);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AlwaysTrue()
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AlwaysFalse()
        {
            return false;
        }
    }
}
