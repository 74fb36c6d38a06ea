/*
 * Runs the book list and reader. In the SkillShowOver FSM state it follows UI selection, keeps a
 * window of totalLine visible list entries with matching arrows and colliders, and shows the
 * chosen book through BookInfo. In ReadBook it scrolls the book text by tweening its position.
 * topLine and bottomLine index into bookList.item and change only through UpdateListPos, the
 * scroll callbacks wired in Start, and UpdateBookList, which has to fill the list before anything
 * can be selected.
 */
using UnityEngine;
using Holoville.HOTween;

public class BookWindow : MonoBehaviour 
{
	public bool isWindowEnable;
	
	private int curLine = 0;
	/// <summary>
	/// Indexes of the first and last visible entries in bookList.item; they are kept totalLine - 1
	/// apart.
	/// </summary>
	private int topLine = 0;
	private int bottomLine = 0;
	
	public ItemList bookList;
	
	public int totalLine;
	
	public BookInfo bookInfo;
	
	public GameObject curSelectObject;
	
	public UISprite icon;
	
	public GameObject arrowUp;
	public GameObject arrowDown;
	
	public UIWindow bookWindow;
	
	public PlayMakerFSM fsm;
	
	/// <summary>
	/// World y of the text at its start position: the lowest y ScrollUp moves it to, and the base
	/// for ScrollDown's limit.
	/// </summary>
	private float contentY;
	
	private float length;
	
	
	private bool isSetStart= false;
	
	private float startTime = 0;
	
	/// <summary>
	/// Scroll target. Steps add to it, not to the live position, so quick presses don't lose
	/// distance to a tween that is still running.
	/// </summary>
	private Vector3 toPos = Vector3.zero;
	
	/// <summary>
	/// Minimum seconds between scroll steps; each step tweens for 0.1 s, so it finishes before the
	/// next step can start.
	/// </summary>
	private float timeSpan = 0.2f; 
	
	public void EnableUI(bool active)
	{
		isWindowEnable = active;
	}
	
	// Use this for initialization
	void Start () {
		contentY = bookInfo.bookContent.transform.position.y;
		length = 1.375f;
		toPos = bookInfo.bookContent.transform.position; 
		
		// The list calls these delegates to shift the visible window by one entry, keeping topLine
		// and bottomLine in step.
		bookList.ScrollDown = this.OnScrollDown;
		bookList.ScrollUp = this.OnScrollUp;
	}

	// Update is called once per frame
	void Update () 
	{
		if(fsm.ActiveStateName == "ShowSkillWait")
		{
			if(DataManager.Instance.player.curPlayer == CurPlayer.Hun)
				icon.spriteName = "head_hun";
			else if(DataManager.Instance.player.curPlayer == CurPlayer.Shang)
				icon.spriteName = "head_shang";
		}
		
		if(fsm.ActiveStateName == "SkillShowOver")
		{
			// This runs only when the selection changes. Objects without a UIEye are recorded but
			// leave the list and the text unchanged.
			if(UICamera.selectedObject != curSelectObject)
			{
				curSelectObject = UICamera.selectedObject;
				
				if(curSelectObject != null)
				{
					UIEye ib = curSelectObject.GetComponent<UIEye>();
					
					if(ib != null)
					{
						if(isSetStart == false)
							isSetStart = true;

						UpdateListPos(curSelectObject.GetComponent<UIEye>());
						UpdateSelectedInfo(curSelectObject.GetComponent<UIEye>());
						// The scroll target is re-read once the new book's content is back at the
						// start.
						toPos = bookInfo.bookContent.transform.position;
						
						// The selected book is handed to the FSM through its "book" variable.
						fsm.FsmVariables.GetFsmGameObject("book").Value = curSelectObject;
					}
				}
			}
			
			// Each arrow shows only when more entries lie above topLine or below bottomLine.
			if(topLine == 0)
				arrowUp.SetActive(false);
			else
				arrowUp.SetActive(true);
			if(bottomLine == bookList.item.Count-1)
				arrowDown.SetActive(false);
			else
				arrowDown.SetActive(true);
		
			UpdateListCollider();
		}
		
		if(fsm.ActiveStateName == "ReadBook")
		{
			int dir = 0;

        	// Key input and the Vertical axis are summed, so opposite inputs cancel. A positive
        	// sum moves the text down toward its start; a negative sum moves it up to reveal later
        	// lines.
        	dir += UICamera.GetDirection(KeyCode.W, KeyCode.UpArrow, KeyCode.S, KeyCode.DownArrow);
        	dir += UICamera.GetDirection("Vertical");
			
			if (dir > 0)
        	{
            	ScrollUp();
        	}
        	else if (dir < 0)
        	{
            	ScrollDown();
        	}
		}
		
	}
	
	public void UpdateListCollider()
	{
		foreach(GameObject go in bookList.item)
		{
			// Entries outside the visible window lose their colliders, so they can't be clicked
			// while scrolled out of view.
			int index = bookList.item.IndexOf(go.gameObject);
			if(index < topLine || index > bottomLine)
				go.GetComponent<BoxCollider>().enabled = false;
			else
				go.GetComponent<BoxCollider>().enabled = true;
		}
	}
	
	public void UpdateListPos(UIEye selectItemButton)
	{
		// Shifts the window by the least amount that brings the index into view. With totalLine 5
		// and entries 0–4 shown, selecting index 6 moves the list down 2 to show 2–6.
		int index = bookList.item.IndexOf(selectItemButton.gameObject);
		
		if(index < topLine)
		{
			bookList.UpdateSquarePosUp(topLine - index); 
			topLine = index;
			bottomLine = topLine + totalLine - 1;
		}
		
		if(index > bottomLine)
		{
			bookList.UpdateSquarePosDown(index - bottomLine);
			bottomLine = index;
			topLine = bottomLine - (totalLine - 1);
		}
	}
	
	public void OnScrollUp()
	{
		if(topLine > 0)
		{
			bookList.UpdateSquarePosUp(1);
			
			topLine--;
			bottomLine--;
		}
	}
	
	public void OnScrollDown()
	{
		if(bottomLine < bookList.item.Count - 1)
		{
			bookList.UpdateSquarePosDown(1);
			
			topLine++;
			bottomLine++;
		}
	}
	
	public void ScrollUp()
	{
		
		if(Time.time - startTime < timeSpan)
			return;
		
		 
		// Each step is three times the text's world y scale, the same per-line height ScrollDown
		// uses for its limit.
		Vector3 newPos = toPos - 
			new Vector3(0,bookInfo.bookContent.transform.lossyScale.y,0) * 3;
		
		if(newPos.y >= contentY)
		{
			toPos = newPos;
			HOTween.To(bookInfo.bookContent.transform,0.1f,"position",toPos);
			
			startTime = Time.time;
		}
		else
		{
			// A step that would pass the start snaps the text to contentY instead.
			toPos = new Vector3(bookInfo.bookContent.transform.position.x,contentY,bookInfo.bookContent.transform.position.z);
			HOTween.To(bookInfo.bookContent.transform,0.1f,"position",toPos);
			
			startTime = Time.time;
		}
	}
	
	public void ScrollDown()
	{
		if(Time.time - startTime < timeSpan)
			return;
		
		Vector3 newPos = 
			toPos + 
			new Vector3(0,bookInfo.bookContent.transform.lossyScale.y,0) * 3;
		// The limit allows one line-height per text line above contentY: 20 lines at scale 0.05
		// allow up to contentY + 1.0. A step that would pass the limit is not taken.
		float maxOffset = 
			contentY + bookInfo.bookContent.maxLineCount * bookInfo.bookContent.transform.lossyScale.y;
		if(newPos.y <= maxOffset)
		{
			toPos = newPos;
			HOTween.To(bookInfo.bookContent.transform,0.1f,"position",toPos);
			
			startTime = Time.time;
		}
	}
	
	public void UpdateSelectedInfo(UIEye selectItemButton)
	{
		// Unity's bool conversion skips a null or destroyed button. The text is reset to its start
		// for the new book.
		if(selectItemButton)
		{
			bookInfo.UpdateInfo(selectItemButton);
			ResetBookPosition();
		}
	}
	
	public void UpdateBookList()
	{
		// Rebuilds list and window entries from bookData in order, then selects entry 0, so at
		// least one book is needed because item[0] is read.
		bookList.Init();
		bookWindow.RemoveAll();
		
		for(int i = 0 ; i < EyeDataManager.Instance.bookData.books.Count ; i ++)
		{
			Book book = EyeDataManager.Instance.bookData.books[i];
			
			bookList.AddBookItem(book.bookID,fsm);
			
			bookWindow.AddItem(bookList.item[bookList.item.Count-1].GetComponent<UIWindowItem>());
		}
		
		bookList.gameObject.SetActive(true); 
		
		bookList.BuildList();
		
		bookList.SetOnSelectedItem(0);
		fsm.FsmVariables.GetFsmGameObject("book").Value = bookList.item[0];
		
		// The visible window restarts at the top of the list.
		topLine = 0;
		bottomLine = totalLine - 1;

		bookInfo.UpdateInfo(bookList.item[0].GetComponent<UIEye>());
	}
	
	public void ClearList()
	{
		bookWindow.RemoveAll();
		// Window entries are removed first, then the text is reset, then the list is cleared.
		ResetBookPosition();
		bookList.Clear();
	}
	
	public void ResetBookPosition()
	{
		bookInfo.bookContent.transform.position = new Vector3(bookInfo.bookContent.transform.position.x,
			contentY,bookInfo.bookContent.transform.position.z);
	}
}

/// <summary>
/// Fills the title and text labels for one book and sets maxLineCount, which BookWindow.ScrollDown
/// uses as its scroll limit.
/// </summary>
[System.Serializable]
public class BookInfo
{
	public UILabel bookTitle;
	
	public UILabel bookContent;
	
	public UISprite light;
	
	public void UpdateInfo(UIEye book)
	{
		// Books not on the white list have isEnable cleared on the record GetBookInfo returns, so
		// they take the placeholder branch below.
		if(GlobalSystemData.IsWhiteListBook(book.ID) == false)
			EyeDataManager.Instance.GetBookInfo(book.ID).isEnable = false;
		
		if(EyeDataManager.Instance.GetBookInfo(book.ID).isEnable == true)
		{
			light.enabled = true;
			bookTitle.text = EyeDataManager.Instance.bookData.GetName(book.ID);
			bookContent.text = EyeDataManager.Instance.bookData.GetContent(book.ID);
			// The line count is the number of pieces split on '\n': three lines joined by two
			// newlines give 3.
			bookContent.maxLineCount = bookContent.text.Split(new char[]{'\n'}).Length;
		}
		else
		{
			// Disabled books show placeholder text, count as one line so they can't scroll, and
			// get no light.
			bookTitle.text = "????";
			bookContent.text = "????";
			bookContent.maxLineCount = 1;
			light.enabled = false;
		}
	}
	
}
