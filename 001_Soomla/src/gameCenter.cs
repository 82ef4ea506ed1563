using System;
using UnityEngine;

[System.Serializable]
public class sfxMan
{
    public AudioSource enemyAudioSource;
    public AudioSource enemy2AudioSource;    
    public AudioClip[] enemyGuns;
    public AudioClip[] enemyDamage;
    public AudioClip[] enemyDeath;
    public AudioSource playerAudioSource;
    public AudioSource player2AudioSource;
    public AudioClip[] sinperGuns_AM50;
    public AudioClip[] startWithGun;
    public AudioClip[] playerDamage;
    public AudioSource itemsAudioSource;
    public AudioClip[] itemsAudio;
    public AudioSource musicSource;
    public AudioClip[] gameMusic;
}

public static class OSTime
{
    /// <summary>
    /// Game-time delta scaled by timeScale; it is zero while paused, so gameplay using it freezes.
    /// </summary>
    public static float deltaTime
    {
        get {
            if (pauseTime)
                return  0;
            return Time.deltaTime * timeScale; }
    }

    public static bool timeScaleStart;
    public static void UpdateTime()
    {
        if (pauseTime)
            return;
        // Because the timeScale terms cancel, mainTime advances by the unscaled frame time while
        // unpaused, when timeScale is nonzero.
        mainTime = mainTime + ((1f / timeScale) * deltaTime * timeScale);
    }

    public static float mainTime;

    public static float time
    {
        get {
            return mainTime;
            }
    }

    public static float timeScale = 1f;
    public static bool pauseTime;
}






[System.Serializable]
public class endG
{
    public UnityEngine.UI.Text newScore;
    public UnityEngine.UI.Text bestScore;
    public UnityEngine.UI.Text totalKilled;
    public UnityEngine.UI.Text totalHeadshot;
}
