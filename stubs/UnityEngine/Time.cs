// Stand-in for Unity's Time: a fixed frame time (Engine.FrameTime) scaled by timeScale.
namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1f;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float fixedDeltaTime { get; set; } = Engine.FrameTime;
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get { return time - levelStart; } }
		public static int frameCount { get; private set; }
		static float levelStart;
		public static float timeScale
		{
			get { return scale; }
			set { scale = value < 0 ? 0 : value; }
		}

		/// <summary>
		/// Time moves only by the frame lengths passed here, even realtimeSinceStartup, which Unity
		/// reads from the real clock.
		/// </summary>
		internal static void Advance(float frame)
		{
			frameCount++;
			unscaledDeltaTime = frame;
			realtimeSinceStartup += frame;
			deltaTime = frame * scale;
			time += deltaTime;
		}
		internal static void LevelLoaded() { levelStart = time; }
		internal static void Reset()
		{
			time = 0; deltaTime = 0; unscaledDeltaTime = 0; realtimeSinceStartup = 0; frameCount = 0; levelStart = 0; scale = 1f;
			fixedDeltaTime = Engine.FrameTime;
		}
	}
}
