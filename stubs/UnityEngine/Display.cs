// Stand-in for Unity's Screen, QualitySettings, Cursor, Gizmos and GUI: they keep the values set on them and draw nothing.
namespace UnityEngine
{
	public struct Resolution
	{
		public int width, height, refreshRate;
		public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
	}

	public static class Screen
	{
		static Resolution current = new Resolution { width = 1280, height = 720, refreshRate = 60 };
		public static int width { get { return current.width; } }
		public static int height { get { return current.height; } }
		public static bool fullScreen { get; set; }
		public static bool showCursor { get; set; } = true;
		public static bool lockCursor { get; set; }
		public static Resolution currentResolution { get { return current; } }
		public static Resolution[] resolutions
		{
			get
			{
				// A fixed list; Unity answers the modes the display supports.
				return new[] {
					new Resolution { width = 800, height = 600, refreshRate = 60 },
					new Resolution { width = 1024, height = 768, refreshRate = 60 },
					new Resolution { width = 1280, height = 720, refreshRate = 60 },
					new Resolution { width = 1366, height = 768, refreshRate = 60 },
					new Resolution { width = 1920, height = 1080, refreshRate = 60 } };
			}
		}
		internal static void Reset() { SetResolution(1280, 720, false); showCursor = true; lockCursor = false; }
		public static void SetResolution(int w, int h, bool full) { SetResolution(w, h, full, 60); }
		public static void SetResolution(int w, int h, bool full, int rate)
		{
			// The change takes effect at once here; Unity applies a resolution switch only when
			// the current frame ends.
			current = new Resolution { width = w, height = h, refreshRate = rate };
			fullScreen = full;
		}
	}

	public static class QualitySettings
	{
		static int level = 3;
		public static string[] names { get { return new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }; } }
		internal static void Reset() { level = 3; }
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = Mathf.Clamp(index, 0, names.Length - 1); }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawSphere(Vector3 c, float r) { }
		public static void DrawWireSphere(Vector3 c, float r) { }
		public static void DrawIcon(Vector3 c, string name) { }
	}
}
