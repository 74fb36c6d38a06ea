/*
 * Trinket that sets hunGhostStepIncrease on the main player object's controller while enabled and
 * clears it on disable.
 */
using UnityEngine;

public class IncreaseGhostStep : TrinketEffact
{
	private PlatformerController go;

	public override void OnEnable()
	{
		if (isCreated)
		{
			go = DataManager.Instance.player.playerObject.GetComponent<PlatformerController>();
			go.hunGhostStepIncrease = true;
		}
	}

	// Update is called once per frame
	private void Update()
	{
	}

	private void OnDisable()
	{
		go.hunGhostStepIncrease = false;
	}
}
