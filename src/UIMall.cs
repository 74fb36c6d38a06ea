/*
 * Shows one mall offer, reading its type, amount and cost from MallManager.Instance by itemID.
 * Point-currency offers display the hunPoint or shangPoint object in place of the icon, while
 * other offers show a sprite from GetIcon. Awake fills the button at once, so itemID and
 * buttonType must already be set when the object wakes; SetPoint later toggles the point objects
 * and OnHover animates the ring in the mall layout.
 */
using UnityEngine;

public class UIMall : MonoBehaviour
{
    public enum MallButtonType
    {
        InMall,
        InChart
    }

    /// <summary>
    /// NonSerialized keeps this field out of Unity's saved data and the inspector, so it starts at
    /// 0 on each load.
    /// </summary>
    [System.NonSerialized]
    public int number;
    public int itemID;
    public int show;
    public MallButtonType buttonType;
    public UISprite icon;
    public UISprite back;
    public UILabel amount;
    public UILabel cost;
    public UISprite item_escape;
    public GameObject hunPoint;
    public GameObject shangPoint;

    void Awake()
    {
        SetButtonInfo();
    }

    public void SetButtonInfo()
    {
        cost.text = GetCost().ToString();

        // The offer type decides which of icon, hunPoint and shangPoint is visible; the cost label
        // is filled first regardless of type.
        if (MallManager.Instance.GetItemInfo(itemID).type == MallItem.ItemType.HunPoint)
        {
            icon.enabled = false;
            GlobalSystemData.SetActiveRecursively(hunPoint, true);
            GlobalSystemData.SetActiveRecursively(shangPoint, false);
        }
        else if (MallManager.Instance.GetItemInfo(itemID).type == MallItem.ItemType.ShangPoint)
        {
            icon.enabled = false;
            GlobalSystemData.SetActiveRecursively(hunPoint, false);
            GlobalSystemData.SetActiveRecursively(shangPoint, true);
        }
        else
        {
            icon.enabled = true;
            GlobalSystemData.SetActiveRecursively(hunPoint, false);
            GlobalSystemData.SetActiveRecursively(shangPoint, false);
            icon.spriteName = GetIcon();
        }

        if (buttonType == MallButtonType.InMall)
        {
            amount.text = GetAmount().ToString();
        }
        else if (buttonType == MallButtonType.InChart)
        {
            amount.text = "X " + GetAmount().ToString();
            // Chart entries prefix the count with "X " and shrink the icon; the scale is
            // multiplied, so each further call shrinks it again, e.g. 1 to 0.6 to 0.36.
            icon.transform.localScale *= 0.6f;
        }
    }

    public void OnHover(bool isOver)
    {
        if (buttonType == MallButtonType.InMall)
        {
            if (isOver)
            {
                back.spriteName = "ring_red";
                back.GetComponent<AutoRotation>().enabled = true;
            }
            else
            {
                back.spriteName = "ring";
                back.GetComponent<AutoRotation>().enabled = false;
                back.gameObject.transform.localEulerAngles = Vector3.zero;
            }
        }
    }

    /// <summary>
    /// True shows the point object matching the offer type and false hides both; offers of other
    /// types are left unchanged either way, and point offers keep the icon hidden in both cases.
    /// </summary>
    public void SetPoint(bool _value)
    {

        if (_value)
        {
            if (MallManager.Instance.GetItemInfo(itemID).type == MallItem.ItemType.HunPoint)
            {
                icon.enabled = false;
                GlobalSystemData.SetActiveRecursively(hunPoint, true);
                GlobalSystemData.SetActiveRecursively(shangPoint, false);
            }
            else if (MallManager.Instance.GetItemInfo(itemID).type == MallItem.ItemType.ShangPoint)
            {
                icon.enabled = false;
                GlobalSystemData.SetActiveRecursively(hunPoint, false);
                GlobalSystemData.SetActiveRecursively(shangPoint, true);
            }
        }
        else
        {
            if (MallManager.Instance.GetItemInfo(itemID).type == MallItem.ItemType.HunPoint)
            {
                icon.enabled = false;
                GlobalSystemData.SetActiveRecursively(hunPoint, false);
                GlobalSystemData.SetActiveRecursively(shangPoint, false);
            }
            else if (MallManager.Instance.GetItemInfo(itemID).type == MallItem.ItemType.ShangPoint)
            {
                icon.enabled = false;
                GlobalSystemData.SetActiveRecursively(hunPoint, false);
                GlobalSystemData.SetActiveRecursively(shangPoint, false);
            }
        }
    }

    public int GetAmount()
    {
        return MallManager.Instance.GetItemInfo(itemID).amount;
    }

    public int GetCost()
    {
        return MallManager.Instance.GetItemInfo(itemID).cost;
    }

    /// <summary>
    /// Currency offers map to fixed sprite names; every other offer uses the icon of the
    /// ItemManager item named by the mall entry's own itemID.
    /// </summary>
    public string GetIcon()
    {
        string icon;

        if (MallManager.Instance.GetItemInfo(itemID).type == MallItem.ItemType.HunPoint)
        {
            icon = "hunpoint";
        }
        else if (MallManager.Instance.GetItemInfo(itemID).type == MallItem.ItemType.ShangPoint)
        {
            icon = "shangpoint";
        }
        else if (MallManager.Instance.GetItemInfo(itemID).type == MallItem.ItemType.Money)
        {
            icon = "money2";
        }
        else
        {
            icon = ItemManager.Instance.GetItemInfo(MallManager.Instance.GetItemInfo(itemID).itemID).itemIcon;
        }

        return icon;
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
