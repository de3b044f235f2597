// Stand-in for UnityEngine's Time and KeyCode (Unity engine), for running Black Ice without Unity.
namespace UnityEngine
{
	public static class Time
	{
		internal const float Step = 0.02f;
		static double now, fixedNow;
		static bool inFixedStep;

		public static float timeScale = 1;
		public static float fixedDeltaTime = Step;
		public static int frameCount { get; private set; }
		public static float time { get { return (float)(inFixedStep ? fixedNow : now); } }
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : Step * timeScale; } }

		internal static void Advance()
		{
			frameCount++;
			now += Step * timeScale;
		}

		// Runs the fixed steps that fit into the time passed (one a frame at timeScale 1).
		internal static void FixedSteps(System.Action step)
		{
			while (fixedNow + fixedDeltaTime <= now + 1e-6)
			{
				fixedNow += fixedDeltaTime;
				inFixedStep = true;
				try
				{
					step();
				}
				finally
				{
					inFixedStep = false;
				}
			}
		}

		internal static void Clear()
		{
			now = fixedNow = 0;
			frameCount = 0;
			timeScale = 1;
			fixedDeltaTime = Step;
		}
	}

	public enum KeyCode
	{
		Escape, Space, F1, F2, F3, LeftShift, RightShift, KeypadPlus, KeypadMinus,
		W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow
	}
}
