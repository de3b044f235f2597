// Stand-in for UnityScript's UnityBuiltins (UnityScript.Lang runtime), for running Black Ice without Unity.
namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static float parseFloat(float value) { return value; }
		public static float parseFloat(int value) { return value; }
	}
}
