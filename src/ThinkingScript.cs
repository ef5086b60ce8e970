/*
 * A monologue started by entering its trigger. While not quitting, each frame shows Menu and the
 * text, keeps MayGo.maygo false and advances PlayChangableText. When done it sets finished, gives
 * movement back and deactivates itself; Ressurection and TVScript poll finished.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThinkingScript : MonologueClass
{
    public Text placetext;
    public TwilightAnimation MayGo;
    public ExitGame Exiting;
    public GameObject Menu;
    public string[] text;
    public int[] clear;
    public bool starting, finished;

    void Start()
    {
        Menu.SetActive(false);
        placetext.enabled = false;
        placetext.text= string.Empty;
        CheckAudio();
    }
    void OnTriggerEnter2D()
    {
        // starting is never cleared here, so leaving the trigger does not stop the monologue.
        starting = true;
    }

    void Update()
    {
        if (!Exiting.quiting)
        {
            if (starting)
            {
                placetext.enabled = true;
                Menu.SetActive(true);
                MayGo.maygo = false;
                PlayChangableText(text, placetext, clear);
                if (_finishedMonologue)
                {
                    finished = true;
                    placetext.text = string.Empty;
                    MayGo.maygo = true;
                    Menu.SetActive(false);
                    placetext.enabled = false;
                    gameObject.SetActive(false);
                }
            }
        }
        else
        {
            // Quitting only hides the UI; starting and the monologue's progress stay, so it
            // resumes afterwards.
            Menu.SetActive(false);
            placetext.enabled = false;
        }
    }
}
