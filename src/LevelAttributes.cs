using UnityEngine;

/// <summary>
/// The level's bounds, set on one object of each level scene; the camera scrolls inside them,
/// widened by widthoffset.
/// </summary>
public class LevelAttributes : MonoBehaviour
{
	public Rect bounds;
	public float widthoffset;

	static LevelAttributes s_Instance = null;

	void Awake()
	{
		s_Instance = this;
	}

	/// <summary>
	/// The scene's LevelAttributes; null when the scene has none.
	/// </summary>
	public static LevelAttributes GetInstance()
	{
		if (s_Instance == null)
		{
			s_Instance = (LevelAttributes)FindObjectOfType(typeof(LevelAttributes));
		}
		return s_Instance;
	}
}
