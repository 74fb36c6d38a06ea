/*
 * Holds the audio levels, the music and voice sources, and a list of special delayed-attack
 * objects. Awake stores the first instance and creates the list; a later instance returns early.
 * Update copies ConfigManager's saved audio into gameAudio every frame, so ChangeGameAudio lasts
 * only until the next Update.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameHandler : MonoBehaviour 
{
	static GameHandler 		s_Instance = null;

	public GameObject			backGroundMusic;

	//	control by GUI menu
	public float				gameAudio = 1.0f;		//	0.0,1.0
	public float				bgMusicAudio = 1.0f;	//	0.0~1.0
	
	//	child component
	public AudioSource			backGroundMusicIn;
	public AudioSource			backGroundMusicLoop;
	
	public AudioSource			chatVoice;

	//	special delay attack, the duration is equal to delay
	[System.NonSerialized]
	public List<GameObject> specialDelayAttack;
	public Collider			specialDelayAttackCollider;
	
	public GameHandler()
	{
		
	}
	
	void Awake()
	{
		if( s_Instance != null )
		{
			return;
		}
		
		s_Instance = this;
		
		specialDelayAttack = new List<GameObject>();
	}

	void Update()
	{
		//	update with config save
		gameAudio = ConfigManager.Instance.savedAudio;
	}

	public void AddDelayAttackObject(GameObject go)
	{
		specialDelayAttack.Add(go);
	}
	
	public void ClearDelayAttackObject()
	{
		specialDelayAttack.Clear();
	}
	
	public void ChangeGameAudio(float volume)
	{
		gameAudio = volume;
	}
	
	public float GetBGMusicVolume()
	{
		// Both levels multiply: 0.8 overall with 0.5 music gives 0.4.
		return gameAudio * bgMusicAudio;
	}
	
	public static GameHandler Instance
	{
		get {return s_Instance;}
	}
}
