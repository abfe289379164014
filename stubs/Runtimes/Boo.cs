// Stand-in for the Boo language runtime's RuntimeServices, with the two helpers the converted scripts call.
using System;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        // The two operands' text joined.
        public static string op_Addition(object left, object right) => Convert.ToString(left) + Convert.ToString(right);

        // Null-safe equality; numbers are equal by value.
        public static bool EqualityOperator(object left, object right)
        {
            if (left == null || right == null) return left == right;
            if (left is IConvertible && right is IConvertible && !(left is string) && !(right is string))
                try { return Convert.ToDouble(left) == Convert.ToDouble(right); } catch (FormatException) { }
            return left.Equals(right);
        }
    }
}
