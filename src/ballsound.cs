/*
 * Plays the collision clip at volume 0.7, then 0.4, then 0.2 on the first three hits that start
 * playback, then stays silent. Setting volumeUp resets the count before each hit, so every hit
 * plays at 0.7.
 */
using UnityEngine;

public class ballsound : MonoBehaviour {
    public AudioClip collisionSound;
    byte played;
    public static bool volumeUp = false;
    void Start()
    {
        volumeUp = false;
    }
    void OnCollisionEnter()
    {
        if (volumeUp) played = 0;
        audio.clip = collisionSound;
        if (played == 1) { audio.volume = 0.4f; }
        else if (played == 2) { audio.volume = 0.2f; }
        else if (played == 0) { audio.volume = 0.7f; }
        else { played = 5; }
        if (!audio.isPlaying && played <= 2) { played++; audio.Play(); }
    }
}
