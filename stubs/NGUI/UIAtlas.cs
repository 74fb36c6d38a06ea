// Stand-in for NGUI's UIAtlas: the sprite sheet asset sprites point at; nothing is drawn, so it holds only its name.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
