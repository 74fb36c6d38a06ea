// Stand-in for EasyMotion2D's SpriteRenderer, SpriteTransform and SpriteMeshRenderer: the sprite's tint,
// scale and named bone transforms that animations move; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EasyMotion2D
{
	/// <summary>A named part of the sprite's bone tree; animations move its position.</summary>
	[Serializable]
	public class SpriteTransform
	{
		public string name;
		public Vector2 position;
	}

	public class SpriteRenderer : MonoBehaviour
	{
		public Color color = Color.white;
		/// <summary>Sprite units to world units.</summary>
		public float scaleFactor = 1f;
		public List<SpriteTransform> spriteTransforms = new List<SpriteTransform>();

		/// <summary>The transform with that name, or null.</summary>
		public SpriteTransform GetSpriteTransform(string name)
		{
			foreach (SpriteTransform t in spriteTransforms)
				if (t.name == name) return t;
			return null;
		}

		/// <summary>Driving API (host and tests): answers the named transform, adding it if missing.</summary>
		public SpriteTransform AddSpriteTransform(string name)
		{
			SpriteTransform t = GetSpriteTransform(name);
			if (t != null) return t;
			t = new SpriteTransform { name = name };
			spriteTransforms.Add(t);
			return t;
		}
	}

	/// <summary>Builds the mesh for the SpriteRenderer each frame; here it only records when it last did.</summary>
	public class SpriteMeshRenderer : MonoBehaviour
	{
		[NonSerialized] public int builtFrame = -1;

		public void Update()
		{
			builtFrame = Time.frameCount;
		}
	}
}
