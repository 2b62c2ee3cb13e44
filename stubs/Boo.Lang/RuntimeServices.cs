// Stand-in for the Boo language runtime's RuntimeServices (Boo.Lang.dll), which UnityScript-compiled code calls for + and == on untyped values.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
		public static string op_Addition(string lhs, object rhs) { return lhs + rhs; }
		public static string op_Addition(object lhs, string rhs) { return lhs + rhs; }
		public static bool EqualityOperator(object lhs, object rhs) { return Equals(lhs, rhs); }
	}
}
