/*
 * Keeps a group of attack collider objects switched off and tracks their AttackProperty
 * components. Awake collects the properties and deactivates the objects. Each enable clears the
 * inited flags, and the next Update sets them again and deactivates the objects once more.
 */
using UnityEngine;
using System.Collections.Generic;
//use in object with several attack collider
public class AttackColliderHelper : MonoBehaviour
{
    public GameObject[] attacks;
    public GameObject father;
    public bool disableOnEnable;
    public bool setFather;

    private List<AttackProperty> attackpros;
    private bool attackInited = false;

	
	void Awake () 
    {
        InitAttack();     
	}

    void Start()
    {
    }
    void OnEnable()
    {
        SetAttack(false);
        attackInited = false;
    }

    void Update () 
    {
        // setFather is a one-shot request: once father is set, every collected property receives
        // it and the flag is cleared.
        if (setFather&&father!=null)
        {
            foreach (AttackProperty propty in attackpros)
            {
                propty.father = father;
                
            }
            setFather = false;
        }

        if (!attackInited)
        {
            SetAttack(true);
            DisableAttack();
            attackInited = true;
        }
	}

    protected void InitAttack()
    {
        attackpros = new List<AttackProperty>();

        foreach (GameObject att in attacks)
        {
            attackpros.Add(att.GetComponent<AttackProperty>());
            foreach (AttackProperty att2 in att.GetComponentsInChildren<AttackProperty>())
            {
                attackpros.Add(att2);
            }
        }

        DisableAttack();
        attackInited = true;
    }
    protected void DisableAttack()
    {
        foreach (GameObject att in attacks)
        {
            GlobalSystemData.SetActiveRecursively(att, false);
        }
    }

    protected void SetAttack(bool val)
    {
        foreach (GameObject att in attacks)
        {
            // Only the root AttackProperty of each non-null attack has its inited flag changed.
            // Child properties are left as they are.
            if (att != null)
            {
                att.GetComponent<AttackProperty>().inited = val;
            }
        }
    }

}
