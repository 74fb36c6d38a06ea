/*
 * Flies a coin or gold sprite toward a HUD sprite found by name and credits its amount to the
 * player on arrival. It times itself with real time, so it still moves when the game's time scale
 * is changed. Arrival plays the "UICoinAnim" animation.
 */
using UnityEngine;

public class UICoinAnim : MonoBehaviour {
    public enum type
    {
        Coin,
        Gold,
    }

    public type coinType;

    public int animationSpeed;

    private Vector3 position;

    public int money;

    void Awake()
    {
        // Seeding mTime here keeps the first real-time delta small instead of the whole time since
        // startup.
        mTime = Time.realtimeSinceStartup;
    }
    void Start()
    {
        if (coinType == type.Coin)
        {
            position = GameObject.Find("Sprite (money2)").transform.position;
        }
        else if (coinType == type.Gold)
        {
            position = GameObject.Find("Sprite (gold)").transform.position;
        }
        // Keeps this sprite's own depth so only x and y move toward the target.
        position.z =transform.localPosition.z;
    }

	void Update () {
        // The lerp fraction is real delta times speed, clamped to 1; e.g. speed 10 at 0.016 s per
        // frame moves 16% of the remaining gap.
        transform.localPosition = Vector3.Lerp(transform.localPosition, position, Mathf.Clamp01(UpdateRealTimeDelta() * animationSpeed));

        // Absolute differences: a position within 0.1 of the target on x and y counts as arrived.
        // Zeroing money stops later frames crediting it again while the animation plays.
        if(Mathf.Abs(transform.localPosition.x-position.x)<0.1f){
            if (Mathf.Abs(transform.localPosition.y - position.y) < 0.1f)
            {
                if (coinType == type.Coin)
                {
                    DataManager.Instance.player.AddMoney(money);
                }
                else if (coinType == type.Gold)
                {
                    DataManager.Instance.player.AddGold(money);
                }
                money = 0;
                // The animation replays on each frame the coin sits within range, since nothing
                // here disables this check.
                GetComponent<Animation>().Play("UICoinAnim");
            }
        }
	}

    public void DestorySelf()
    {
        Destroy(gameObject);
    }
	float mTime = 0f;

	float UpdateRealTimeDelta(){
		float newRealTime = Time.realtimeSinceStartup;
		// Clamped at zero so the lerp fraction can never go negative.
		float realDelta = Mathf.Max(0f, newRealTime - mTime);
		mTime = newRealTime;
		return realDelta;
	}
}
