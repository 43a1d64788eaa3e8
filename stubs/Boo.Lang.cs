// Stand-in for Boo's runtime (Boo.Lang), which no registry here serves: only what src/ calls.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// Value equality: two strings are equal by their text.
		public static bool EqualityOperator(object lhs, object rhs)
		{
			return Equals(lhs, rhs);
		}
	}
}
