/*
 * An interactive story item. Entering the trigger shows Thing, and E starts a monologue that locks
 * movement. After that an Ask prompt waits: Return calls SetYes, which adds number to the save
 * file at path way and removes the item, and Escape calls SetNo, which sets noseted 0.1 seconds
 * later. Other scripts poll finished and noseted to move the story on.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
public class StoryImportantThing : MonologueClass
{
    public bool finished;
    public string way, number;
    public GameObject Ask;
    public GameObject OriginalThing, Thing;
    public Text placetext;
    public ExitGame Exiting;
    public GameObject Menu;
    public TwilightAnimation MayGo;
    public string[] text;
    public int[] clear;
    public bool noseted;
    bool trying;
    /// <summary>
    /// Holds the text already saved in the file, split on spaces when checked for duplicates.
    /// </summary>
    string OldInfo=string.Empty;
    public bool starting;
    bool settingno;
    private void Start()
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
    public void SetYes()
    {
        finished = true;
        OriginalThing.SetActive(false);
        // OpenOrCreate, as a game continued before any new game has no file at way yet.
        System.IO.FileStream fileStream = new System.IO.FileStream(way, System.IO.FileMode.OpenOrCreate);
        // After Read the stream position is at the end, so the Write below appends; an empty file
        // is written from the start. For example, file "3 5 " with number "7" becomes "3 5 7 ",
        // while number "5" is found among "3", "5", "" and nothing is written.
        if (fileStream.Length != 0)
        {
            byte[] readBytes = new byte[fileStream.Length];
            fileStream.Read(readBytes, 0, readBytes.Length);
            OldInfo = System.Text.Encoding.Default.GetString(readBytes);
        }
        // Skips the write when number is already one of the saved numbers, so a number is not
        // stored twice.
        if (Array.IndexOf(OldInfo.Split(' '), number) < 0)
        {
            byte[] writingBytes = System.Text.Encoding.UTF8.GetBytes(number + " ");
            fileStream.Write(writingBytes, 0, writingBytes.Length);
        }
        fileStream.Close();
        MayGo.maygo = true;
        Exiting.needcursor = false;
        Ask.SetActive(false);
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Clearing trying lets the next Update hide Ask and drop the cursor need; timer was set to 0.1
    /// when the monologue ended.
    /// </summary>
    public void SetNo()
    {
        MayGo.maygo = true;
        trying = false;
        settingno=true;
    }
    void Update()
    {
        if (settingno)
        {
            if (timer > 0)
            {
                timer -= Time.deltaTime;
            }
            else
            {
                noseted= true ;
                settingno = false;
            }
        }
        // E is read even while quitting, but the monologue below only advances when not quitting.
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
                if (_finishedMonologue)
                {
                    placetext.text = string.Empty;
                    MayGo.maygo = true;
                    Menu.SetActive(false);
                    placetext.enabled = false;
                    // SetNo waits for this timer to run out before noseted is set.
                    timer = 0.1f;
                    trying = true;
                    starting = false;
                }
            }
        }
        if (trying)
        {
            Ask.SetActive(true);
            Exiting.needcursor = true;
            Cursor.visible = true;
            MayGo.maygo = false;
            // GetKey fires every frame while the key is held; SetYes deactivates the object and
            // SetNo clears trying, so each acts only once.
            if (Input.GetKey(KeyCode.Return))
            {
                SetYes();
            }
            if (Input.GetKey(KeyCode.Escape))
            {
                SetNo();
            }
        }
        else
        {
            Exiting.needcursor = false;
            Ask.SetActive(false);
        }
    }
}
