/*
 * Holds a label, a sprite and a five-second limit; its Unity callbacks are empty.
 */
using UnityEngine;

public class WindowEscSkip : MonoBehaviour 
{
	public UILabel esc;
	public UISprite back;

	private float currentTime;
	public float timeLimit = 5;
	
	void Awake()
	{
	}
	
	void Start()
	{	
	}
	
	void Update()
	{
		
	}
	
	void OnDisable()
	{
		
	}
}
