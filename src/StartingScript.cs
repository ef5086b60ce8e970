/*
 * Plays the opening monologue through MonologueClass's PlayText while Twilight, the room and the
 * soundtrack stay hidden. When _finishedMonologue is set, it shows them with the notebook, hides
 * the text and deactivates itself, so Update stops.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartingScript : MonologueClass
{
    public GameObject Notebook, twilight;
    public Text placetext;
    public GameObject room, soundrack;
    public string[] text;
    public int[] pause;
    private void Start()
    {
        twilight.SetActive(false);
        room.SetActive(false);
        soundrack.SetActive(false);
        CheckAudio();
    }
    void Update()
    {
        PlayText(text,pause,placetext);
        if (_finishedMonologue)
        {
            Notebook.SetActive(true);
            twilight.SetActive(true);
            placetext.enabled=false;
            room.SetActive(true);
            soundrack.SetActive(true);
            gameObject.SetActive(false);
        }
    }
}
