using UnityEngine;

public class ballsound : MonoBehaviour {
    public AudioClip collisionSound;
    byte play;
    public static bool volumeUp = false;
    void Start()
    {
        volumeUp = false;
    }
    /// <summary>
    /// At most three sounds per ball, at volume 0.7, 0.4, 0.2; volumeUp restarts the sequence.
    /// </summary>
    void OnCollisionEnter()
    {
        if (volumeUp) play = 0;
        audio.clip = collisionSound;
        if (play == 1) { audio.volume = 0.4f; }
        else if (play == 2) { audio.volume = 0.2f; }
        else if (play == 0) { audio.volume = 0.7f; }
        else { play = 5; }
        if (!audio.isPlaying && play <= 2) { play++; audio.Play(); }
    }
}
