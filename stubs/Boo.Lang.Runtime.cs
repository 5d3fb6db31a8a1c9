// Stand-in for Boo's runtime helper (Boo.Lang.Runtime), which the scripts compiled from UnityScript
// call; no registry serves Boo.Lang. It holds only the one member the scripts use.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// UnityScript's + with text on its left: the two are joined as text.
		public static string op_Addition(string left, object right)
		{
			return left + right;
		}
	}
}
