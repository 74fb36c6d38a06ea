using UnityEngine;

/// <summary>
/// The tutorial page shown during play: a tutor's name and text with its video. A tutorial shown
/// here joins the tutor library.
/// </summary>
public class WindowTutorial : MonoBehaviour
{
	public UILabel tutorName;
	public UILabel tutorText;
	public GameObject video;
	public PlayMakerFSM fsm;

	public void ShowTutorial(int tutorID)
	{
		EyeDataManager.Instance.GetTutorInfo(tutorID).isEnable = true;
		tutorName.text = EyeDataManager.Instance.tutorData.GetName(tutorID);
		tutorText.text = EyeDataManager.Instance.tutorData.GetText(tutorID);
		fsm.SendEvent("Show");
	}

	/// <summary>
	/// Plays the video from Resources/Video/tutorial for the given seconds; a missing clip clears
	/// the picture.
	/// </summary>
	public void ShowVideo(string videoName, float time)
	{
		MovieTexture movie = Resources.Load("Video/tutorial/" + videoName, typeof(MovieTexture)) as MovieTexture;
		video.renderer.material.mainTexture = movie;
		if (movie != null)
		{
			movie.loop = true;
			movie.Play();
			Invoke("StopVideo", time);
		}
	}

	void StopVideo()
	{
		MovieTexture movie = video.renderer.material.mainTexture as MovieTexture;
		if (movie != null)
		{
			movie.Stop();
		}
	}
}
