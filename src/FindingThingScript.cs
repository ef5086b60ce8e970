using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspectable thing: lights up while the character is in its trigger, and E plays its monologue while
/// she is held.
/// </summary>
public class FindingThingScript : MonologueClass
{
    public bool finished, starting;
    public GameObject Thing;
    public Text placetext;
    public ExitGame Exiting;
    public GameObject Menu;
    public TwilightAnimation MayGo;
    public string[] text;
    public int[] clear;

    void Start()
    {
        Menu.SetActive(false);
        placetext.enabled = false;
        placetext.text = string.Empty;
        Thing.SetActive(false);
        CheckAudio();
    }
    void OnTriggerEnter2D()
    {
        Thing.SetActive(true);
    }
    void OnTriggerExit2D()
    {
        Thing.SetActive(false);
    }
    void Update()
    {
        if (Thing.activeSelf && Input.GetKeyDown(KeyCode.E))
        {
            starting = true;
        }
        if (!Exiting.quiting)
        {
            if (starting)
            {
                Thing.SetActive(false);
                placetext.enabled = true;
                Menu.SetActive(true);
                MayGo.maygo = false;
                PlayChangableText(text, placetext, clear);
                // finished stays true after the object is disabled, which other scripts poll.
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
            Menu.SetActive(false);
            placetext.enabled = false;
        }
    }
}
