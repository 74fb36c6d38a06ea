/*
 * Trinket that sets Hun's hunShunShaGod flag while enabled and clears it on disable.
 */
using UnityEngine;

public class HunBlinkGod : TrinketEffact
{
	private PlatformerController go;

	public override void OnEnable()
	{
		if (isCreated)
		{
			go = DataManager.Instance.player.GetHun().GetComponent<PlatformerController>();
			go.hunShunShaGod = true;
		}
	}

	// Update is called once per frame
	private void Update()
	{
	}

	private void OnDisable()
	{
		go.hunShunShaGod = false;
	}
}
