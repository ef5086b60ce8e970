/*
 * Keeps an in-game clock and appends timestamped lines to a notebook text shown or hidden with the
 * N key. Start copies the starting time into a working copy and runs the clock coroutine, whose
 * current value NewNote uses as each entry's timestamp. A help hint flashes only on the first note
 * ever written, remembered through PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
[System.Serializable]
public class TimeCount
{
    public int hours;
    public int minutes;
}
public class NotebookSystem : MonoBehaviour
{

    public GameObject Interface;
    public Text TextNote;
    public AudioClip Write;
    public TimeCount myTimeCount;
    public TimeCount maxTimeCount;
    public GameObject HelpText;

    AudioSource audi;
    TimeCount tempTimeCount;

    IEnumerator helping;
    public void NewNote(string text)
    {
        if(!PlayerPrefs.HasKey("WriteHelp"))
        {
            helping = Helping();
            StartCoroutine(helping);
            PlayerPrefs.SetInt("WriteHelp", 1);
        }
        audi.PlayOneShot(Write);
        // Minutes are padded to two digits, so 9 hours 5 minutes gives "9:05 - " before the text.
        TextNote.text += tempTimeCount.hours + ":"+tempTimeCount.minutes.ToString("00")+" - "+ text + "\n";
    }

    IEnumerator Helping()
    {
        while (true)
        {
            // The first pass shows the hint; after the 1.5 second wait the second pass hides it
            // and stops this coroutine.
            if(!HelpText.activeSelf)
                HelpText.SetActive(true);
            else
            {
                HelpText.SetActive(false);
                StopCoroutine(helping);
            }
            yield return new WaitForSeconds(1.5f);
        }
    }

    IEnumerator CountTime()
    {
        while(true)
        {
            // The clock advances while below the limit; with a limit of 8:00, 7:59 rolls over to
            // 8:00, and the next tick resets it to the start time.
            if(tempTimeCount.hours<maxTimeCount.hours || tempTimeCount.minutes<maxTimeCount.minutes)
            {
                if (tempTimeCount.minutes < 59)
                    tempTimeCount.minutes += 1;
                else
                {
                    tempTimeCount.hours += 1;
                    tempTimeCount.minutes = 0;
                }
            }
            else
            {
                tempTimeCount = new TimeCount { hours = myTimeCount.hours, minutes = myTimeCount.minutes };
            }
            // One game minute passes per 30 real seconds.
            yield return new WaitForSeconds(30);
        }
    }

    void Start()
    {
        tempTimeCount = new TimeCount { hours = myTimeCount.hours, minutes = myTimeCount.minutes };
        StartCoroutine(CountTime());
        audi = GetComponent<AudioSource>();
        if(PlayerPrefs.HasKey("SoundVolume"))
        {
            // The stored volume is halved, and 0.5 is used when none is saved.
            audi.volume = PlayerPrefs.GetFloat("SoundVolume") / 2;
        }
        else
        {
            audi.volume = 0.5f;
        }
    }


    void Update()
    {
        if(Input.GetKeyDown(KeyCode.N))
        {
            Interface.SetActive(!Interface.activeSelf);
        }
    }
}
