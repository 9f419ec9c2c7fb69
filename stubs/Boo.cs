// Stand-in for Boo's runtime (Boo.Lang.Runtime.RuntimeServices), which the script converted from
// Boo calls for "+"; NuGet serves no Boo package. Only the text join that the script uses.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static object op_Addition(object lhs, object rhs)
        {
            return string.Concat(lhs, rhs);
        }
    }
}
