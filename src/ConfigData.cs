/*
 * Holds display and audio settings, with defaults of a windowed 1280 by 800 screen, all damage and
 * HP overlays shown, quality level 4 and both volumes at 1.0.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ConfigData {

    //display setting

    public Boolean isFullScreen;
    public Boolean showEnemyHPBar;
    public Boolean showEnemyDamage;
    public Boolean showPlayerDamage;
    public int resolutionWidth;
    public int resolutionHeight;
    public int qualityLevel;

    public float audio;
    public float voice; 
    
	public ConfigData()
	{
        isFullScreen = false;
        showEnemyHPBar = true;
        showEnemyDamage = true;
        showPlayerDamage = true;
        qualityLevel = 4;
        audio = 1.0f;
        voice = 1.0f;
        resolutionWidth = 1280;
        resolutionHeight = 800;
    }

    public void Save()
    {
    }
}
