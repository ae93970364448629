// Working replacement of the Boo runtime's RuntimeServices, as the scripts converted from UnityScript call it.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>
		/// Boo's runtime also tries conversion operators; this stub converts only through
		/// IConvertible, else throws.
		/// </summary>
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(toType)) return Convert.ChangeType(value, toType);
			throw new InvalidCastException("Cannot coerce " + value.GetType() + " to " + toType);
		}

		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs == null || rhs == null) return lhs == rhs;
			if (lhs.Equals(rhs)) return true;
			bool numbers = lhs is IConvertible && rhs is IConvertible && !(lhs is string) && !(rhs is string) && !(lhs is bool) && !(rhs is bool);
			return numbers && Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
		}

		public static int UnboxInt32(object value) { return Convert.ToInt32(value); }
	}
}
