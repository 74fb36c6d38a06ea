/*
 * Drives a two-sided chat display. ShowDialogue picks the left or right speech window, sets its
 * avatar and arrow, and stores the text. When the speaker's side changes from the previous line,
 * it sends a hide event to the opposite window. It then sends a show event to the chosen window's
 * PlayMakerFSM. The stored text reaches a label only when SetText or SetRightText runs, which also
 * calls that label's UITypeWriter Init. EndDialogue hides both windows and resets lastLocation, so
 * the next line treats its side as new.
 */
using UnityEngine;

public class WindowDialogue : MonoBehaviour 
{
	public GameObject leftChatWindow;
	public GameObject leftLabel;
	public GameObject leftAvatar;
	
	public GameObject rightChatWindow;
	public GameObject rightLabel;
	public GameObject rightAvatar;
	
	public GameObject bottomChat;
	public GameObject bottomChatLabel;

	
	public  UISprite leftNextArrow;
	public UISprite rightNextArrow;
	
	/// <summary>
	/// Holds the line between ShowDialogue and the later SetText or SetRightText call; both sides
	/// share this one field.
	/// </summary>
	private string dialogueText;
	/// <summary>
	/// Side of the previous line, compared on each call to decide whether the other window must be
	/// hidden. EndDialogue sets it to none, so after it either side counts as a change.
	/// </summary>
	private windowLocation lastLocation;
	
	[System.NonSerialized]
	public AudioClip voice;
	
	
	[System.NonSerialized]
	public bool	typeOver;
	
	void Awake()
	{
		GlobalSystemData.SetActive(leftLabel, false);
		GlobalSystemData.SetActive(rightLabel, false);
	}
	
	void Update()
	{

	}
	
	public void ShowDialogue(string text, windowLocation location, string avatarname, bool showArrow = true)
	{
		if(location == windowLocation.Left && lastLocation != location)
		{
			rightChatWindow.GetComponent<PlayMakerFSM>().SendEvent("HideRight");
		}
		
		if(location == windowLocation.Left)
		{
			if(showArrow)
				leftNextArrow.color = new Color(1f,1f,1f,1f);
			else
				leftNextArrow.color = new Color(1f,1f,1f,0f);
				
			// Makes the label fully transparent so the previous line stays invisible until the new
			// text is set.
			leftLabel.GetComponent<UILabel>().color = new Color(1f,1f,1f,0f);
			dialogueText = text;
			leftAvatar.GetComponent<UISprite>().spriteName = avatarname;
			
			// A window already in the ShowText state gets a re-show event instead of Show, so
			// consecutive lines on the same side replay without reopening the window.
			if(leftChatWindow.GetComponent<PlayMakerFSM>().ActiveStateName == "ShowText")
			{
				leftChatWindow.GetComponent<PlayMakerFSM>().SendEvent("ShowTextAgain");
			}
			else
			{
				leftChatWindow.GetComponent<PlayMakerFSM>().SendEvent("Show");
			}				

		}
		
		if(location == windowLocation.Right && lastLocation != location)
		{
			leftChatWindow.GetComponent<PlayMakerFSM>().SendEvent("Hide");
		}

		if(location == windowLocation.Right)
		{
			if(showArrow)
				rightNextArrow.color = new Color(1f,1f,1f,1f);
			else
				rightNextArrow.color = new Color(1f,1f,1f,0f);
			rightLabel.GetComponent<UILabel>().color = new Color(1f,1f,1f,0f);
			dialogueText = text;
			rightAvatar.GetComponent<UISprite>().spriteName = avatarname;
			
			
			if(rightChatWindow.GetComponent<PlayMakerFSM>().ActiveStateName == "ShowText")
			{
				rightChatWindow.GetComponent<PlayMakerFSM>().SendEvent("ShowRightTextAgain");
			}
			else
			{
				rightChatWindow.GetComponent<PlayMakerFSM>().SendEvent("ShowRight");
				
			}
		}

		lastLocation = location;
	}

	
	public void SetText()
	{
		leftLabel.GetComponent<UILabel>().text = dialogueText;
		leftLabel.GetComponent<UITypeWriter>().Init();
	}
	
	public void SetRightText()
	{
		rightLabel.GetComponent<UILabel>().text = dialogueText;
		rightLabel.GetComponent<UITypeWriter>().Init();
	}
	
	public void EndDialogue()
	{
		rightChatWindow.GetComponent<PlayMakerFSM>().SendEvent("HideRight");
		leftChatWindow.GetComponent<PlayMakerFSM>().SendEvent("Hide");
		typeOver = false;
		lastLocation = windowLocation.none;
	}
	
	public void PlaySound()
	{
		// The clip is assigned even when voice is null, clearing any earlier clip, but Play runs
		// only for a non-null voice.
		GameHandler.Instance.chatVoice.clip = voice;
		if(GameHandler.Instance.chatVoice.clip != null)
		{
			GameHandler.Instance.chatVoice.Play();
		}
	}
	
}
