/*
 * While something stays inside the trigger and Anim's AudioSource is playing, counts timer down
 * and plays the next scrips clip as a one-shot. It returns to the first clip after the last one,
 * then restarts the countdown from the Inspector value saved in Start.
 */
using UnityEngine;

public class ScripScript : MonoBehaviour
{
    AudioSource AS;
    public TwilightAnimation Anim;
    public AudioClip[] scrips;
    public float timer;
    float _timer;
    bool here;
    int i = 0;

    void Start()
    {
        AS = GetComponent<AudioSource>();
        _timer = timer;
        // Volume is read from the SoundVolume setting once, at start.
        AS.volume = PlayerPrefs.GetFloat("SoundVolume");
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        here=true;
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        here = false;
    }
    void Update()
    {
        // When either condition is false, the countdown pauses rather than resets.
        if (here && Anim.GetComponent<AudioSource>().isPlaying)
        {
            if (timer > 0)
            {
                timer -= Time.deltaTime;
            }
            else
            {
                AS.PlayOneShot(scrips[i]);
                if (i < scrips.Length - 1)
                {
                    i++;
                }
                else
                {
                    i = 0;
                }
                timer = _timer;
            }
        }
    }
}
