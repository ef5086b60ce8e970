/*
 * A monologue that starts as soon as its object is active, needing no trigger or movement lock.
 * While not quitting, each frame shows Menu and the text and advances PlayTheEndText. When done it
 * sets finished, clears the text and deactivates itself; Ressurection resets these flags to play
 * it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThinkingNoNeedTwilight : MonologueClass
{
    public Text placetext;
    public ExitGame Exiting;
    public GameObject Menu;
    public string[] text;
    public int[] clear;
    /// <summary>
    /// DontUseSpace is passed through to PlayTheEndText.
    /// </summary>
    public bool starting, finished, DontUseSpace;

    void Start()
    {
        Menu.SetActive(false);
        placetext.enabled = false;
        placetext.text = string.Empty;
        CheckAudio();
    }

    void Update()
    {
        if (!Exiting.quiting)
        {
            placetext.enabled = true;
            Menu.SetActive(true);
            PlayTheEndText(DontUseSpace, text, placetext, clear);
            if (_finishedMonologue)
            {
                finished=true;
                placetext.text = string.Empty;
                Menu.SetActive(false);
                placetext.enabled = false;
                gameObject.SetActive(false);
            }
        }
        else
        {
            // While quitting, the UI is hidden but progress is kept, so the text resumes
            // afterwards.
            Menu.SetActive(false);
            placetext.enabled = false;
        }
    }
}
