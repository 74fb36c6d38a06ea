/*
 * Queues pop-up notices and shows them one at a time through a PlayMaker state machine. The
 * Add...Note methods append a type and id to the end of notificationQueue. While the FSM is in
 * Wait, Update removes the first entry, fills the matching name (and for some types an icon) from
 * the data managers, and sends the Show event for that type. At most one notice is taken per
 * frame, and the next is taken only once the FSM is back in Wait.
 */
using UnityEngine;
using System.Collections.Generic;

public class NotificationWindow : MonoBehaviour 
{
	public enum NotifcationType
	{
		ObtainAchievement,
		ObtainItem,
		UnlockSkill,
		ObtainBook,
		UnlockEnemy
	};
	
	public struct Notification
	{
		public NotifcationType type;
		public int id;
	};
	
	public PlayMakerFSM fsm;
	public List<Notification> notificationQueue;
	
	//控制queue中物件變數
	public UILabel ItemName;
	public UISprite ItemIcon;
	public UILabel AchievementName;
	public UISprite AchievementIcon;
	public UILabel BookName;
	public UISprite BookIcon;
	public UILabel EnemyName;
	public UISprite EnemyIcon;
	
	void Awake()
	{
		// Created in Awake, before any Start runs, so other objects can already queue notes from
		// their Start.
		notificationQueue = new List<Notification>();
	}
	
	void Start () 
	{
	}
	
	void Update () 
	{
		if(fsm.ActiveStateName == "Wait" && notificationQueue.Count > 0)
		{
			// The entry is removed before its type is checked, so an UnlockSkill entry, which has
			// no case below, is dropped without any event.
			Notification popItem = notificationQueue[0];
			notificationQueue.RemoveAt(0);
			
			switch(popItem.type)
			{
			case NotifcationType.ObtainAchievement:
				AchievementName.text = AchievementManager.Instance.achievementData.GetAchievementInfo(popItem.id).GetName();
				AchievementIcon.spriteName = AchievementManager.Instance.achievementData.GetAchievementInfo(popItem.id).picName;
				
				//plot圖片讀不到的時候會顯示成白色的，只能透過這樣慢慢的抓出來是什麼圖
				if(AchievementIcon.spriteName == string.Empty || AchievementIcon.spriteName == "null")
				{
					AchievementIcon.spriteName = "trophy_missing";
				}
				
				// Resizes the icon to the new sprite's native size.
				AchievementIcon.MakePixelPerfect();
				fsm.SendEvent("ShowAchievement");
				break;
			case NotifcationType.ObtainItem:
				// A language not listed here leaves the label holding the previous item name.
				switch(GameMain.Instance.gameLanguage)
				{
				case GameLanguage.Chinese:	//中文
					ItemName.text = ItemManager.Instance.GetItemInfo(popItem.id).chineseName;
					break;
				case GameLanguage.English:	//英文
					ItemName.text = ItemManager.Instance.GetItemInfo(popItem.id).name;
					break;
				case GameLanguage.Japan:	//日文
					ItemName.text = ItemManager.Instance.GetItemInfo(popItem.id).japName;
					break;
				}
				ItemIcon.spriteName = ItemManager.Instance.GetItemInfo(popItem.id).itemImage;
				fsm.SendEvent("ShowItem");
				break;
				
			case NotifcationType.ObtainBook:
				BookName.text = EyeDataManager.Instance.bookData.GetName(popItem.id);
				fsm.SendEvent("ShowBook");
				break;
				
			case NotifcationType.UnlockEnemy:
				EnemyName.text = EyeDataManager.Instance.enemyData.GetName(popItem.id);
				
				fsm.SendEvent("ShowEnemy");
				break;
			}
		}
	}
	
	public void AddAchievementNote(int _id)
	{
		// Both fields are assigned before the struct is added, as C# requires for a local struct
		// created without new.
		Notification tmpNote;
		tmpNote.type = NotifcationType.ObtainAchievement;
		tmpNote.id = _id;
		
		notificationQueue.Add(tmpNote);
	}
	
	public void AddItemNote(int _id)
	{
		Notification tmpNote;
		tmpNote.type = NotifcationType.ObtainItem;
		tmpNote.id = _id;
		
		notificationQueue.Add(tmpNote);
	}
	
	public void AddBookNote(int _id)
	{
		Notification tmpNote;
		tmpNote.type = NotifcationType.ObtainBook;
		tmpNote.id = _id;
		
		notificationQueue.Add(tmpNote);
	}
	
	public void AddEnemyNote(int _id)
	{
		Notification tmpNote;
		tmpNote.type = NotifcationType.UnlockEnemy;
		tmpNote.id = _id;
		
		notificationQueue.Add(tmpNote);
	}
}
