/*
 * Runs a scrolling tutorial list window. UpdateList fills tutorList from EyeDataManager's tutor
 * data, selects the first entry and shows its details through TutorInfo. While the FSM is in
 * "SkillShowOver", Update follows the UICamera selection and refreshes the details. It also
 * scrolls the visible band of rows so the selected row stays inside it, toggles the scroll arrows
 * and leaves colliders on only for visible rows. topLine and bottomLine mark that visible band and
 * are shared by the scroll callbacks and UpdateListPos, so UpdateList must run first to set them
 * to 0 and totalLine-1.
 */
using UnityEngine;


public class TutorWindow : MonoBehaviour {
    public bool isWindowEnable;

    public ItemList tutorList;

    public TutorInfo tutorInfo;

    public GameObject curSelectObject;

    public UISprite icon;
    public PlayMakerFSM fsm;

    int curLine=0;
    /// <summary>
    /// topLine and bottomLine are indices into tutorList.item of the first and last visible rows;
    /// every method that moves them keeps bottomLine - topLine equal to totalLine-1.
    /// </summary>
    int topLine=0;
    int bottomLine=0;
    /// <summary>
    /// Number of rows the list shows at once; it sets the band width and decides whether the arrows
    /// are needed at all.
    /// </summary>
    public int totalLine;
    public GameObject arrowUp;
    public GameObject arrowDown;


    public void EnableUI(bool active)
    {
        isWindowEnable = active;
    }

    void Start(){
        // The list calls these when it wants to scroll, so each request shifts the band by one
        // row.
        tutorList.ScrollDown = OnScrollDown;
        tutorList.ScrollUp = OnScrollUp;
    }

    void Update() {

        // While waiting to show a skill, the icon shows the head of whichever player is current.
        if (fsm.ActiveStateName == "ShowSkillWait") {
			if (DataManager.Instance.player.curPlayer == CurPlayer.Hun) {
				icon.spriteName = "head_hun";
			} else if (DataManager.Instance.player.curPlayer == CurPlayer.Shang) {
				icon.spriteName = "head_shang";
			}
		}
        if (fsm.ActiveStateName == "SkillShowOver")
        {
            // Work only happens when the selection changes, so details and list position are
            // recomputed once per new selection rather than every frame.
            if (UICamera.selectedObject!=curSelectObject)
            {
                curSelectObject = UICamera.selectedObject;
                if(curSelectObject!=null){
                    UIEye x = curSelectObject.GetComponent<UIEye>();
                    if(x!=null){

                        UpdateSelectedInfo(curSelectObject.GetComponent<UIEye>());
                        UpdateListPos(curSelectObject.GetComponent<UIEye>());
                    }
                }
            }

            // With no more items than visible rows, both arrows hide; e.g. totalLine 5 and 5 items
            // gives 4 < 5.
            if(tutorList.item.Count-1<totalLine){
                arrowUp.SetActive(false);
                arrowDown.SetActive(false);
            }else
            {

                if(topLine==0){
                    arrowUp.SetActive(false);
                }else{
                    arrowUp.SetActive(true);
                }

                // The down arrow hides once the band's last row is the list's last item.
                if(bottomLine==tutorList.item.Count-1){
                    arrowDown.SetActive(false);
                }else{
                    arrowDown.SetActive(true);
                }
            }
            UpdateListCollider();
		}
        
    }

    public void UpdateListCollider(){
        foreach(GameObject item in tutorList.item){
            
            // Rows outside the band lose their collider so hidden rows cannot be clicked or
            // selected.
            int index = tutorList.item.IndexOf(item.gameObject);
            if(index<topLine || index > bottomLine){
                item.GetComponent<BoxCollider>().enabled = false;
            }else{
                item.GetComponent<BoxCollider>().enabled = true;
            }
            
        }
    }

    //must call before topline and bottomline change
    public void UpdateListPos(UIEye selectItemButton){

        // Scrolls just far enough to bring the selected row into the band; e.g. band 3..7 with
        // totalLine 5 and index 9 scrolls down 2, giving band 5..9.
        int index = tutorList.item.IndexOf(selectItemButton.gameObject);

        if(index<topLine){
            tutorList.UpdateSquarePosUp(topLine-index);
            topLine =index;
            bottomLine = topLine + (totalLine-1);
        }

        if(index > bottomLine){
            tutorList.UpdateSquarePosDown(index-bottomLine);
            bottomLine = index;
            topLine = bottomLine - (totalLine -1);
        }
    }

    public void OnScrollUp(){
        // Bounded at the top so the band never starts before index 0.
        if(topLine >0){
            tutorList.UpdateSquarePosUp(1);
            topLine--;
            bottomLine--;
        }
    }

    public void OnScrollDown(){
        // Bounded at the bottom so the band never passes the last item.
        if(bottomLine<tutorList.item.Count-1){
            tutorList.UpdateSquarePosDown(1);
            topLine++;
            bottomLine++;
        }
    }


    public void UpdateSelectedInfo(UIEye selectItemButton)
	{
        if (selectItemButton)
        {
            tutorInfo.UpdateInfo(selectItemButton);


		}

	}

	public void UpdateList()
	{
        // Rebuilds the list from scratch in tutor data order before resetting the band.
        tutorList.Init();
		for (int i = 0; i < EyeDataManager.Instance.tutorData.tutors.Count; i++)
		{
			Tutor data = EyeDataManager.Instance.tutorData.tutors[i];
			tutorList.AddEyeItem(data.tutorID);
		}
		tutorList.gameObject.SetActive(true);
		tutorList.BuildList();
		// Resets the band to the top to match selecting index 0 below.
		topLine = 0;
		bottomLine = totalLine-1;
		tutorList.SetOnSelectedItem(0);
		// Relies on at least one tutor entry, since it reads item[0].
		tutorInfo.UpdateInfo(tutorList.item[0].GetComponent<UIEye>());

	}

    public void ClearList()
    {
        tutorList.Clear();
    }
}

/// <summary>
/// Serializable so its labels and video objects are assigned in the inspector on the owning window.
/// </summary>
[System.Serializable]
public class TutorInfo
{

    public UILabel tutorName;

    public UILabel tutorText;

    public PlayMakerFSM tutorVideo;

    public GameObject video;

    public void UpdateInfo(UIEye tutor)
    {

        // Tutors that are not enabled show "????" and leave the video untouched.
        if (EyeDataManager.Instance.GetTutorInfo(tutor.ID).isEnable)
        {
            tutorName.text = EyeDataManager.Instance.tutorData.GetName(tutor.ID);
            tutorText.text = EyeDataManager.Instance.tutorData.GetText(tutor.ID);
            // The clip is loaded from the Resources path "Video/tutorial/" plus the tutor's video
            // name. A missing clip yields null, which clears the texture and plays nothing, but
            // "Show" is still sent.
            MovieTexture m = Resources.Load("Video/tutorial/"+EyeDataManager.Instance.tutorData.GetVideo(tutor.ID), typeof(MovieTexture)) as MovieTexture;
            video.renderer.material.mainTexture =m;
            if(m !=null){
                m.loop = true;
                m.Play();
            }
            tutorVideo.SendEvent("Show");
        }else{
            tutorName.text = "????";
            tutorText.text = "????";
        }
    }
}
