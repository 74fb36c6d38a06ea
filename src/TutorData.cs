/*
 * ScriptableObject asset holding tutorial entries, each with a video id and a name and text in
 * Chinese, English and Japanese. GetName and GetText pick the field matching GameMain's current
 * language and return null for any other language; GetVideo returns the video id. The id argument
 * is used as a list index, not matched against tutorID.
 */
using UnityEngine;
using System.Collections.Generic;


public class TutorData : ScriptableObject {

    public List<Tutor> tutors;

    public string GetName(int id)
    {
        if(GameMain.Instance.gameLanguage == GameLanguage.Chinese)
            return tutors[id].name;
        else if (GameMain.Instance.gameLanguage == GameLanguage.English)
            return tutors[id].name_en;
        else if (GameMain.Instance.gameLanguage == GameLanguage.Japan)
            return tutors[id].name_jp;

        return null;
    }

    public string GetText(int id)
    {
        if (GameMain.Instance.gameLanguage == GameLanguage.Chinese)
            return tutors[id].text;
        else if (GameMain.Instance.gameLanguage == GameLanguage.English)
            return tutors[id].text_en;
        else if (GameMain.Instance.gameLanguage == GameLanguage.Japan)
            return tutors[id].text_jp;

        return null;
    }

    public string GetVideo(int id)
    {
        return tutors[id].videoID;
    }
}

[System.Serializable]
public class Tutor
{
    public int tutorID ;

    public bool isEnable ;
    /// <summary>
    /// Text fields default to empty, so an entry with nothing filled in returns empty strings
    /// rather than null.
    /// </summary>
    public string videoID = string.Empty;
    public string name = string.Empty;
    public string name_en = string.Empty;
    public string name_jp = string.Empty;
    public string text = string.Empty;
    public string text_en = string.Empty;
    public string text_jp = string.Empty;

    public Tutor()
    {
        
    }
}
