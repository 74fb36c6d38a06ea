// Stand-in for NGUI's UIButtonSound: the sound a button plays on its trigger; nothing is played, the values are kept.
using UnityEngine;

public class UIButtonSound : MonoBehaviour
{
	public enum Trigger { OnClick}

	public AudioClip audioClip;
	public Trigger trigger = Trigger.OnClick;
}
