/*
 * On Start, plays one weighted-random clip from each SoundAndDelay group on the AudioSource with
 * the same index.
 */
using UnityEngine;

[System.Serializable]
public class PlayMultSound : MonoBehaviour 
{
	[System.Serializable]
	public class RandomSound{
		public AudioClip sound;
		public int weights;
	}
		
	[System.Serializable]
	public class SoundAndDelay
	{
		public RandomSound[] sound;
	}
	
	public SoundAndDelay[] sound;
	private AudioSource[] audioSource;
	
	void Start()
	{
		audioSource = GetComponents<AudioSource>();
		
		//随机种子；
		Random.seed = Time.frameCount + (int)Time.time;

		//每个片段内部进行随机权重
		for(int i = 0;i<sound.Length;i++)
		{
			//计算总和
			int total = 0;
			Random.seed ++;
			// Cumulative weights are summed until they reach a roll of 0–99. With weights 30 and
			// 70 and a roll of 45, the walk stops after the second entry and plays it.
			int randInt = Random.Range(0, 100);
			
			int sumP = 0;
			do{
				total +=sound[i].sound[sumP].weights;
				sumP++;
			}while(total < randInt && sumP<sound[i].sound.Length);
			
			if(sumP <= sound[i].sound.Length)
			{
				sumP--;
				audioSource[i].PlayOneShot(sound[i].sound[sumP].sound);
			}
		}
	}
}
