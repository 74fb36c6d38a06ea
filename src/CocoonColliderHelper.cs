using UnityEngine;
using EasyMotion2D;

public class CocoonColliderHelper : MonoBehaviour {

    public BoxCollider parentbox;

    // Use this for initialization
    void Awake () {
    }

    // Use this for initialization
    void Start () {
    }


    // Update is called once per frame
    void Update () {
    }

    /// <summary>
    /// Changes the box height to the event's float value while keeping the box's top edge fixed, by
    /// shifting the center down by half the difference.
    /// </summary>
    public void ChangeCollider (SpriteAnimationEvent par) {
        float height = par.floatParameter;
        // Example: size.y 4, new height 2 moves the center by +1, then size.y becomes 2.
        parentbox.center += new Vector3 (0.0f, parentbox.size.y * 0.5f - height * 0.5f, 0f);
        parentbox.size += new Vector3 (0.0f, height - parentbox.size.y, 0f);
    }
}
