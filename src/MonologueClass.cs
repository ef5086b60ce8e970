using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of every monologue: types the current line into a text box letter by letter, with a beep for
/// each letter while the beep is on.
/// </summary>
public class MonologueClass : MonoBehaviour
{
    public AudioClip beep;
    public float letterTime = 0.05f, linePause = 1f;
    [HideInInspector]
    public int i;
    [HideInInspector]
    public bool _finished, _finishedMonologue;
    protected float timer;
    AudioSource audi;
    bool pik;
    int letter;

    /// <summary>
    /// Gives the object's AudioSource the saved sound volume and notes whether the beep is on; it is on
    /// until the menu turns it off.
    /// </summary>
    protected void CheckAudio()
    {
        audi = GetComponent<AudioSource>();
        if (PlayerPrefs.HasKey("SoundVolume"))
        {
            audi.volume = PlayerPrefs.GetFloat("SoundVolume");
        }
        pik = !PlayerPrefs.HasKey("pik") || PlayerPrefs.GetInt("pik") == 1;
    }

    /// <summary>
    /// Each typed line waits for Space; the box is emptied after the lines listed in clear, otherwise
    /// the next line starts on a new line.
    /// </summary>
    protected void PlayChangableText(string[] text, Text placetext, int[] clear)
    {
        Play(text, placetext, true, 0, System.Array.IndexOf(clear, i) >= 0);
    }

    /// <summary>
    /// As PlayChangableText, but with DontUseSpace the next line comes by itself after linePause seconds.
    /// </summary>
    protected void PlayTheEndText(bool DontUseSpace, string[] text, Text placetext, int[] clear)
    {
        Play(text, placetext, !DontUseSpace, DontUseSpace ? linePause : 0, System.Array.IndexOf(clear, i) >= 0);
    }

    /// <summary>
    /// Each line stays pause[i] seconds, then the next one replaces it.
    /// </summary>
    protected void PlayText(string[] text, int[] pause, Text placetext)
    {
        Play(text, placetext, false, pause[i], true);
    }

    /// <summary>
    /// Types line i; once it is whole, waits for Space or for wait seconds, then starts the next line,
    /// in an emptied box when clearBox says so. The first line starts in an empty box, so setting i to 0
    /// and both flags to false plays the whole text again.
    /// </summary>
    void Play(string[] text, Text placetext, bool useSpace, float wait, bool clearBox)
    {
        if (_finishedMonologue)
        {
            return;
        }
        if (!_finished)
        {
            if (i == 0 && letter == 0)
            {
                placetext.text = string.Empty;
            }
            if (timer > 0)
            {
                timer -= Time.deltaTime;
            }
            if (timer <= 0 && letter < text[i].Length)
            {
                placetext.text += text[i][letter];
                letter++;
                if (pik)
                {
                    audi.PlayOneShot(beep);
                }
                timer = letterTime;
            }
            if (letter == text[i].Length)
            {
                _finished = true;
                letter = 0;
                timer = wait;
            }
        }
        else if (useSpace ? Input.GetKeyDown(KeyCode.Space) : (timer -= Time.deltaTime) <= 0)
        {
            if (i == text.Length - 1)
            {
                _finishedMonologue = true;
                return;
            }
            placetext.text = clearBox ? string.Empty : placetext.text + "\n";
            i++;
            _finished = false;
        }
    }
}
