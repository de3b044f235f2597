// Stand-in for UnityScript's UnityBuiltins (UnityScript.Lang runtime), for running Black Ice without Unity.
using System.Globalization;

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static float parseFloat(string value) { return float.Parse(value, CultureInfo.InvariantCulture); }
		public static float parseFloat(float value) { return value; }
		public static float parseFloat(double value) { return (float)value; }
		public static float parseFloat(int value) { return value; }
	}
}
