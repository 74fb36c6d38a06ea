/*
 * Summon invokes every callback registered on summonCraps, and does nothing when none are.
 */
using UnityEngine;

public class Summoner : MonoBehaviour {
	public delegate void SummonCraps();
	public SummonCraps summonCraps;
	
	public void Summon()
	{
		if(summonCraps!=null)
		{
			summonCraps();
		}
	}
}
