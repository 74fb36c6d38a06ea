using UnityEngine;

/// <summary>
/// Holds scene references only and has no behaviour of its own.
/// </summary>
public class MainMap : MonoBehaviour
{
    public GameObject background;
    public GameObject EscMenu;
    // Use this for initialization
    void Awake()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
