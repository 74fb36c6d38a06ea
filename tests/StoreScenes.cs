using System;
using System.Reflection;
using HutongGames.PlayMaker;
using UnityEngine;

/// <summary>
/// What the UI prefab holds for the store, package, skill and mall windows: each window with its
/// widgets, its list's item prefab, the buttons wired to the window's handlers as the editor wires
/// them, and the FSM states the handlers send their events to.
/// </summary>
public abstract class StoreTest : GameTest
{
	protected static Player P { get { return DataManager.Instance.player; } }
	protected static Item It(int id) { return ItemManager.Instance.GetItemInfo(id); }

	/// <summary>The window on a new object; unset object and component fields, and those of its
	/// [Serializable] parts, get children carrying them.</summary>
	protected static T Window<T>(string name, params Type[] extra) where T : Component
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		foreach (Type t in extra) go.AddComponent(t);
		T c = go.AddComponent<T>();
		Fill(c, go, 3);
		go.SetActive(true);
		return c;
	}

	/// <summary>A list entry prefab: script T with a collider, key links, a click message and image button.</summary>
	protected static T Prefab<T>(string path) where T : Component
	{
		GameObject go = Engine.NewPrefab(path);
		go.AddComponent<BoxCollider>().size = new Vector3(1, 1, 1);
		go.AddComponent<UIButtonKeys>();
		go.AddComponent<UIButtonMessage>();
		go.AddComponent<UIImageButton>();
		T c = go.AddComponent<T>();
		Fill(c, go, 2);
		return c;
	}

	static void Fill(object o, GameObject owner, int depth)
	{
		foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			Type t = f.FieldType;
			object v = f.GetValue(o);
			if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || f.DeclaringType.Assembly == typeof(GameObject).Assembly
				|| (v is UnityEngine.Object && (UnityEngine.Object)v)) continue;
			if (t == typeof(GameObject)) f.SetValue(o, Wire.Child(owner, f.Name));
			else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(Transform) && depth > 0)
			{
				Component c = Wire.Child(owner, f.Name).AddComponent(t);
				f.SetValue(o, c);
				Fill(c, c.gameObject, depth - 1);
			}
			else if (v != null && t.IsClass && t.IsSerializable && !(v is string) && !(v is Array) && !(v is UnityEngine.Object)
				&& !(v is System.Collections.IList)) Fill(v, owner, depth);
		}
	}

	protected static T Add<T>(GameObject go) where T : Component
	{
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}

	protected static void Message(GameObject button, Component target, string function)
	{
		UIButtonMessage m = Add<UIButtonMessage>(button);
		m.target = target.gameObject;
		m.functionName = function;
		Add<BoxCollider>(button);
		Add<UIButtonKeys>(button);
	}

	/// <summary>The FSM's states and, for each (from, event, to), its transition.</summary>
	protected static void States(PlayMakerFSM fsm, params string[] graph)
	{
		for (int i = 0; i < graph.Length; i += 3)
			foreach (string s in new[] { graph[i], graph[i + 2] })
				if (fsm.Fsm.GetState(s) == null) fsm.Fsm.AddState(s);
		for (int i = 0; i < graph.Length; i += 3) fsm.Fsm.AddTransition(graph[i], graph[i + 1], graph[i + 2]);
	}

	/// <summary>Selects the object the way the pointer does, lets the window see it, and clicks it.</summary>
	protected static void Pick(GameObject go)
	{
		UICamera.selectedObject = go;
		Engine.Frame();
		UICamera.Click(go);
	}

	/// <summary>Starts the game again on the saves and continues from the autosave.</summary>
	protected void LoadAutosave()
	{
		Reboot();
		Assert(SaveDataManager.Instance.Load(0));
	}

	static void Assert(bool b) { Xunit.Assert.True(b); }

	// ---- the equipment store ----------------------------------------------------------------

	protected StoreWindow NewStore()
	{
		StoreWindow s = Window<StoreWindow>("StoreWindow");
		Game.UI.storeWindow = s;
		UIItem entry = Prefab<UIItem>("UI/StoreItem");
		entry.buttonType = UIItem.ItemButtonType.InStore;
		entry.back_Ring.gameObject.AddComponent<AutoRotation>();
		s.equipmentList.newItem = entry.gameObject;
		Message(s.itemInfo.levelUp.gameObject, s, "BuyItem");
		OptionMenu m = s.optionMenu;
		Message(m.buttonPurchase, s, "BuyItem");
		Message(m.buttonUpGrade, s, "UpgradeItem");
		Message(m.buttonEquip, s, "EquipItem");
		Message(m.buttonUnequip, s, "UnequipItem");
		Message(m.buttonExit, s, "Back");
		s.itemButton = new ItemButton[4];
		for (int i = 0; i < 4; i++)
		{
			ItemButton b = s.itemButton[i] = new ItemButton();
			b.button = Wire.Child(s.gameObject, "Slot" + i);
			UIItem slot = b.button.AddComponent<UIItem>();
			slot.number = i;
			Message(b.button, s, "ConfirmChange");
			b.info = Wire.Child(b.button, "Info").AddComponent<UILabel>();
			b.info.gameObject.AddComponent<UILocalize>();
			b.back = Wire.Child(b.button, "Back").AddComponent<UISprite>();
			b.item = Wire.Child(b.button, "Icon").AddComponent<UISprite>();
		}
		States(s.fsm, "ItemShowOver", "ShowOptionMenu", "OptionMenu",
			"OptionMenu", "Buy", "Confirm", "OptionMenu", "Upgrade", "Confirm", "OptionMenu", "Back", "ItemShowOver",
			"OptionMenu", "Equip", "SelectSlot", "OptionMenu", "Unequip", "ItemShowOver",
			"Confirm", "ConfirmPurchase", "ItemShowOver", "SelectSlot", "ConfirmPurchase", "ItemShowOver");
		Engine.Frame();
		s.UpdateMerchandiseList();
		s.UpdatePackage();
		return s;
	}

	protected static GameObject Entry(StoreWindow s, int itemID)
	{
		return s.equipmentList.item.Find(go => go.GetComponent<UIItem>().itemID == itemID);
	}

	/// <summary>Clicks the item in the list and then the option menu's button.</summary>
	protected static void Choose(StoreWindow s, int itemID, GameObject option)
	{
		Pick(Entry(s, itemID));
		UICamera.Click(option);
	}

	// ---- the package, skill and mall windows --------------------------------------------------

	protected static PackageWindow NewPackage()
	{
		PackageWindow w = Window<PackageWindow>("PackageWindow");
		foreach (ItemList l in new[] { w.playerItemList, w.packageItemList })
		{
			l.newItem = Prefab<UIItem>("UI/PackageItem").gameObject;
			l.newItem.AddComponent<UIButtonColor>();
		}
		w.playerItemList.listDir = w.packageItemList.listDir = ListDir.TowardBottom;
		States(w.fsm, "ItemShowOver", "Confirm", "ItemShowOver");
		w.UpdatePlayerList();
		w.UpdatePackageList();
		return w;
	}

	protected SkillWindow NewSkills()
	{
		SkillWindow w = Window<SkillWindow>("SkillWindow");
		Game.UI.skillWindow = w;
		UISkill entry = Prefab<UISkill>("UI/SkillItem");
		entry.buttonType = UISkill.SkillButtonType.InStore;
		entry.buttonLabel.AddComponent<UILabel>();
		w.skillList.newItem = entry.gameObject;
		w.skillInfo.video.AddComponent<MeshRenderer>();
		w.totalLine = 5;
		States(w.fsm, "SkillShowOver", "ShowConfirm", "Confirm", "Confirm", "ConfirmLearn", "SkillShowOver");
		Engine.Frame();
		w.UpdateSkillList();
		w.skillList.gameObject.SetActive(true);
		return w;
	}

	protected MallWindow NewMall()
	{
		MallWindow w = Window<MallWindow>("MallWindow");
		Game.UI.mallWindow = w;
		foreach (ItemList l in new[] { w.storeList, w.cartList })
		{
			UIMall entry = Prefab<UIMall>(l == w.storeList ? "UI/MallItem" : "UI/CartItem");
			entry.back.gameObject.AddComponent<AutoRotation>();
			entry.item_escape.gameObject.AddComponent<UIButtonMessage>();
			entry.buttonType = l == w.storeList ? UIMall.MallButtonType.InMall : UIMall.MallButtonType.InChart;
			l.newItem = entry.gameObject;
		}
		w.cartList.listDir = ListDir.TowardBottom;
		States(w.fsm, "ItemShowOver", "Buy", "Confirm", "ItemShowOver", "Topup", "Confirm", "Confirm", "ConfirmPurchase", "ItemShowOver");
		Engine.Frame();
		w.UpdateMallList();
		return w;
	}
}
