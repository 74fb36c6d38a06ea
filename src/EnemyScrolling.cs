/*
 * Stores reward values and counts the hits a scrolling enemy takes. Awake inserts its exLayer at
 * index 0 of the "DynamicLayerEnemy" layer, marks that layer dirty and passes the object to
 * GlobalSystemData.SetActiveRecursively with false. Update copies the FSM's "Atkdable" flag, and
 * OnTriggerEnter counts "playerattack" hits while it is set, sending "DEAD" at maxHit.
 */
using UnityEngine;
using System;

public class EnemyScrolling : MonoBehaviour 
{
	public int hunPointNum;
	public int money;
    public string Name;
    [NonSerialized]
    public PlayMakerFSM logicFSM;
    [NonSerialized]
    public GameObject ActLayer;
    public EnterSence enterSence = EnterSence.None;

    public bool isAtkdable = false;

    protected int hitTaken = 0;
    public int maxHit = 6;

    public bool isDead;
	
	#region MONO_BEHAVIOUR
	protected virtual void Awake()
	{

        ActLayer = GameObject.Find("DynamicLayerEnemy");

        // Needs an exLayer on both this object and "DynamicLayerEnemy".
        ActLayer.GetComponent<exLayer>().InsertAt(0, gameObject.GetComponent<exLayer>());

        ActLayer.GetComponent<exLayer>().Dirty();

        GlobalSystemData.SetActiveRecursively(gameObject, false);
	}

	protected virtual void Start()
	{
        logicFSM = GetComponent<PlayMakerFSM>();        
	}
	
	protected virtual void Update() 
	{
        isAtkdable = logicFSM.FsmVariables.GetFsmBool("Atkdable").Value;
    }
    #endregion

    protected virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "playerattack")
        {
            if (isAtkdable)
            {
                if (GetComponent<BoxCollider>().enabled)
                {
                    hitTaken++; 

                    // "DEAD" is sent on hit number maxHit (the 6th by default) and again on any
                    // later counted hit.
                    if (hitTaken >= maxHit)
                    {
                        logicFSM.SendEvent("DEAD");
                    }
                }
            }
        }
    }

    public enum EnterSence
    {
        None,
        Flying
    }
}
