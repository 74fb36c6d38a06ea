using UnityEngine;

/// <summary>
/// Attaching this script to a UIObject will make it possible to toggle between localized scales (e.g. English and Japanese) at runtime.
/// </summary>

public class UILocalizeSetting : MonoBehaviour
{
	public float chineseScale;
    public float englishScale;
    public float japaneseScale;
    public bool IncludeChildren = false;

    void Awake()
    {
    }

    /// <summary>
    /// If the labels depend on settings, be sure to register
    /// </summary>
    void OnSetLocalize()
    {
        LocalizeSetting();
    }

    //Update the labels for the first time
    void Start()
    {
        LocalizeSetting();
    }

    void Update()
    {
    }

    /// <summary>
    /// Scales are multiplied by Vector3.one, so all three axes get the same value; a scale left at
    /// its default 0 collapses the object for that language.
    /// </summary>
    void LocalizeSetting()
    {
        if (IncludeChildren)
        {
            UILabel[] targetLabels = this.gameObject.GetComponentsInChildren<UILabel>();
            // A child label carrying its own UILocalizeSetting is skipped so its own scales are
            // not overwritten.
            foreach (UILabel label in targetLabels)
            {
                // Make sure this child doens't have this script
                if (label.GetComponent<UILocalizeSetting>() == null)
                {
                    // Now is Chinese
                    if (GameMain.Instance.gameLanguage == GameLanguage.Chinese)
                    {
                        label.transform.localScale = Vector3.one * chineseScale;
                    }
                        // English
                    else if (GameMain.Instance.gameLanguage == GameLanguage.English)
                    {
						label.transform.localScale = Vector3.one * englishScale;
                    }
                        // Japanese
                    else if (GameMain.Instance.gameLanguage == GameLanguage.Japan)
                    {
						label.transform.localScale = Vector3.one * japaneseScale;
                    }
                }
            }
        }
        else
        {
            // Now is Chinese
            if (GameMain.Instance.gameLanguage == GameLanguage.Chinese)
            {
                transform.localScale = Vector3.one * chineseScale;
            }
            // English
            else if (GameMain.Instance.gameLanguage == GameLanguage.English)
            {
                transform.localScale = Vector3.one * englishScale;
            }
            // Japanese
            else if (GameMain.Instance.gameLanguage == GameLanguage.Japan)
            {
                transform.localScale = Vector3.one * japaneseScale;
            }
        }
    }
}
