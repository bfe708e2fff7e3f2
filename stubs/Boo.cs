// Stand-in for the one call of the Boo language runtime that Score makes, not Boo itself: no
// registry serves Boo.Lang.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs)
		{
			return lhs + rhs;
		}
	}
}
