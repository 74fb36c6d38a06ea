// Stand-in for NGUI's UIButtonSound: the sound a button plays on its trigger; nothing is played, the values are kept.
using UnityEngine;

public class UIButtonSound : MonoBehaviour
{
	public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease }

	public AudioClip audioClip;
	public Trigger trigger = Trigger.OnClick;
	public float volume = 1f;
	public float pitch = 1f;
}
