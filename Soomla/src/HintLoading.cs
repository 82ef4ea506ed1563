/*
 * Keeps one music object alive across scene loads and, on each load, shows one hint and plays its
 * voice clip after timeStart seconds. Static fields carry the music object and the next hint index
 * between loads, so hints advance in order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HintLoading : MonoBehaviour
{

    public GameObject randomHint;
    public AudioClip[] dialogVoice;

    private static int nextHint = 0;
    private static GameObject keptMusic;

    private AudioSource audio;
    public GameObject MusicSourc;
    public AudioClip audioManager;

    public float timeStart = 1f;
    void Awake()
    {
        // The music kept from an earlier load plays on, so this scene's copy goes.
        if (keptMusic != null && keptMusic != MusicSourc)
        {
            Destroy(MusicSourc);
            MusicSourc = keptMusic;
        }
        keptMusic = MusicSourc;
        DontDestroyOnLoad(MusicSourc);

        MusicSourc.GetComponent<AudioSource>().clip = audioManager;
        MusicSourc.GetComponent<AudioSource>().Play();
        audio = Camera.main.GetComponent<AudioSource>();
    }
    IEnumerator Start()
    {
        Transform[] randomHintX = randomHint.GetComponentsInChildren<Transform>(true);
        if (nextHint <= 0 || nextHint >= randomHintX.Length)
        {
            // Index 0 is randomHint itself, and the integer Random.Range excludes its upper bound,
            // so with 4 hint children (Length 5) this picks 1 to 4.
            nextHint = Random.Range(1, randomHintX.Length);
        }
        randomHintX[nextHint].gameObject.SetActive(true);
        yield return new WaitForSeconds(timeStart);
        // Hint n uses clip n-1, so dialogVoice needs one clip per hint child.
        audio.clip = dialogVoice[nextHint - 1];
        audio.Play();
        Debug.Log("nextHint: " + nextHint);
        nextHint++;
    }

}
