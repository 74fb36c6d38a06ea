/*
 * Lets the player rebind one cInput action slot by clicking, and shows the current binding. While
 * the label shows ". . .", input is being captured.
 */
using UnityEngine;

public class InputSettingButton : MonoBehaviour {
    public string keyName;
    public UILabel inputLabel;
    public int inputIndex = 1;
    private float waitAttackStartTime;
    /// <summary>
    /// Cooldown in real seconds after capture ends, during which clicks are ignored.
    /// </summary>
    private float waitAttackTime = 0.3f;

	// Use this for initialization
	void Start () {
	
	}
	
    public void OnButton_Clicked()
    {
        if (Time.realtimeSinceStartup - waitAttackStartTime < waitAttackTime)
        {
            return;
        }

        // Keyboard navigation is turned off while a key is being captured; Update turns it back
        // on.
        GetComponent<UIButtonKeys>().enabled = false;
        cInput.ChangeKey(keyName,inputIndex);
        inputLabel.text = cInput.GetText(keyName, inputIndex);
    }

    public void DefaultInput()
    {
        cInput.ResetInputs();
    }

	// Update is called once per frame
	void Update () {
        if (inputLabel != null)
        {
            if (inputLabel.text == ". . .")
            {
                // The timer keeps restarting while capturing, so the key press that ends capture
                // cannot also re-trigger a click within 0.3 s.
                waitAttackStartTime = Time.realtimeSinceStartup;
                SendMessage("OnHover", true);
            }

			inputLabel.text = cInput.GetText(keyName, inputIndex);

            if (inputLabel.text != ". . .")
            {
                GetComponent<UIButtonKeys>().enabled = true;
            }
        }
	}
}
