/*
 * Enemy variant that inserts its own exLayer at index 0 of the DynamicLayerEnemy layer during
 * Awake and fetches its PlayMakerFSM in Start. It overrides Update and trigger handling with empty
 * bodies, and its Awake does not call the base Awake.
 */
using UnityEngine;

public class BombTrap : EnemyScrolling
{
	protected override void Awake()
	{
		this.ActLayer = GameObject.Find("DynamicLayerEnemy");
		this.ActLayer.GetComponent<exLayer>().InsertAt(0, base.gameObject.GetComponent<exLayer>());
		this.ActLayer.GetComponent<exLayer>().Dirty();
	}

	// Use this for initialization
	protected override void Start()
	{
		this.logicFSM = base.GetComponent<PlayMakerFSM>();
	}

	// Update is called once per frame
	protected override void Update()
	{
	}

	protected override void OnTriggerEnter(Collider other)
	{
	}
}
