using UnityEngine;

/// <summary>
/// Attaching this script to a UILabel will make it possible to toggle between fonts (e.g. English and Japanese) at runtime.
/// </summary>

public class UILocalizeFont : MonoBehaviour
{
    public UIFont chineseFont;
    public UIFont englishFont;
    public UIFont japaneseFont;
    public bool IncludeChildren = true;

    /// <summary>
    /// If the labels depend on settings, be sure to register
    /// </summary>
    void OnSetLocalize()
    {
        LocalizeFont();
    }

    //Update the labels for the first time
    void Start()
    {
        LocalizeFont();
    }

    void Update()
    {
    }

    void LocalizeFont()
    {
        // With IncludeChildren, every child label takes the font except a label carrying its own
        // UILocalizeFont, so that label's own settings win.
        if (IncludeChildren)
        {
            UILabel[] targetLabels = this.gameObject.GetComponentsInChildren<UILabel>();
            // GetComponentsInChildren also returns a label on this same object, so the check below
            // always includes it.
            foreach (UILabel label in targetLabels)
            {
                // Make sure this child doens't have this script
                if (label.gameObject == this.gameObject || label.GetComponent<UILocalizeFont>() == null)
                {
                    // Now is Chinese
                    if (GameMain.Instance.gameLanguage == GameLanguage.Chinese)
                    {
                        label.font = chineseFont;
                    }
                        // English
                    else if (GameMain.Instance.gameLanguage == GameLanguage.English)
                    {
                        label.font = englishFont;
                    }
                        // Japanese
                    else if (GameMain.Instance.gameLanguage == GameLanguage.Japan)
                    {
                        label.font = japaneseFont;
                    }
                }
            }
        }
        else
        {
            // Without IncludeChildren a UILabel on this object is required; a missing one throws
            // here.
            UILabel targetLabel = this.gameObject.GetComponent<UILabel>();

            // Now is Chinese
            if (GameMain.Instance.gameLanguage == GameLanguage.Chinese)
            {
                targetLabel.font = chineseFont;
            }
                // English
            else if (GameMain.Instance.gameLanguage == GameLanguage.English)
            {
                targetLabel.font = englishFont;
            }
                // Japanese
            else if (GameMain.Instance.gameLanguage == GameLanguage.Japan)
            {
                targetLabel.font = japaneseFont;
            }
        }
    }
}
