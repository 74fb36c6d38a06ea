/*
 * One segment of a scrolling level. ScrollingSceneManager reads its length for spacing, and a
 * player entering its trigger asks that manager to recycle segments.
 */
using UnityEngine;

public class ScrollingScene : MonoBehaviour
{
    public float length;
    public ScrollingSceneManager manager;

    public virtual void Awake ()
    {
        manager = GameObject.Find("ScrollingSceneManager").GetComponent<ScrollingSceneManager>();
    }

    // Use this for initialization
    void Start()
    {
        
    }
    
    // Update is called once per frame
    void Update()
    {

    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            manager.UpdateScene(gameObject);
        }
    }
}
