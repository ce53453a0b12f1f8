// Stand-in for Boo.Lang.Runtime.RuntimeServices (not Boo's code): the two helpers MusicScript calls.
using System;
using System.Globalization;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static bool EqualityOperator(object lhs, object rhs)
		{
			return lhs == null || rhs == null ? lhs == rhs : lhs.Equals(rhs);
		}

		/// <summary>A boxed number of any kind as a float, as Boo's dynamic unboxing allows.</summary>
		public static float UnboxSingle(object value)
		{
			return Convert.ToSingle(value, CultureInfo.InvariantCulture);
		}
	}
}
