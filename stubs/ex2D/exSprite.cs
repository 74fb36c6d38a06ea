// Stand-in for ex2D's exSprite and exAtlas: a sprite keeps its tint and which atlas element it shows;
// nothing is drawn.
using UnityEngine;

/// <summary>An atlas asset; sprites name one of its elements by index.</summary>
public class exAtlas : ScriptableObject
{
}

public class exSprite : MonoBehaviour
{
	public Color color = Color.white;
	public exAtlas atlas;
	public int index = -1;
	public bool useSpriteSize = true;

	public void SetSprite(exAtlas atlas, int index, bool useSpriteSize)
	{
		this.atlas = atlas;
		this.index = index;
		this.useSpriteSize = useSpriteSize;
	}
}
