/*
 * Runs the ending choice and the two cutscenes that follow it. A body with a Rigidbody2D inside
 * the trigger shows Table. Pressing E while OldSong plays sets trying, which shows the Ask prompt:
 * Escape calls Opposit and Return calls Right. Each choice swaps the music and starts a thinking
 * monologue. Once that monologue reports finished, Update calls InitiateOpposit or InitiateRight
 * every frame, and the shared counters declared below step the animation forward. The Right path
 * ends by calling InitiateOpposit with NewSong2, so both paths fade to black and load scene 8;
 * Start must record the starting positions before either path runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Ressurection : MonoBehaviour
{
    /// <summary>
    /// OldSong must still be active for E to start the choice, so disabling it in Opposit or Right
    /// keeps the choice from being asked again.
    /// </summary>
    public GameObject OldSong, NewSong1, NewSong2, Table, Ask;
    public TwilightAnimation Twy;
    public GameObject Cryingtwy;
    public ExitGame Exiting;
    public ThinkingScript ThinkingIfOpposit;
    public SpriteRenderer blackscreen, blackscreen2;
    public GameObject CastingTwy;
    public Transform FlyingThingsPoint;
    public ThinkingScript ThinkinIfRight;
    public GameObject Think1;
    public ThinkingNoNeedTwilight Think2,Think3;

    [HideInInspector]
    public List<Transform> Things;
    /// <summary>
    /// Positions of Things captured in Start, used as the Lerp start points while they fly.
    /// </summary>
    Vector2[] ThingsBefore;
    public GameObject BigMagic,Magic1,Magic2;
    GameObject HornMagic;
    public RawImage Whitescreen;
    public Transform[] UsedThingsPosition;
    public GameObject Mane5;
    public ThinkingNoNeedTwilight Whyyy;
    public SpriteRenderer Mane5Sprite;
    public Sprite[] OtherSprites;
    public GameObject Menu,Text, HappyTwy, PanicTwy;
    public GameObject Luna,Luna_LookingDown;
    public Transform NeedToBe;
    bool trying;
    /// <summary>
    /// timer is shared by both paths: InitiateRight lowers it from 2 to about 0.8, and when the
    /// Right path reaches InitiateOpposit those 0.8 seconds become the wait before the black fade.
    /// </summary>
    float timer = 2, fadeOut = 2;
    bool castingStarted, happySpawned;
    /// <summary>
    /// Index of the next OtherSprites entry to show after Think3 finishes.
    /// </summary>
    byte count;
    float blackAlpha, lunaMove,whiteAlpha,whiteFade=2,flight;
    Vector2 lunaStart,bigMagicStart;
    /// <summary>
    /// Table is shown only while a body with a Rigidbody2D is inside the trigger; leaving hides it
    /// again, which also makes the E check in Update fail.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.GetComponent<Rigidbody2D>())
        {
            Table.SetActive(true);
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.GetComponent<Rigidbody2D>())
        {
            Table.SetActive(false);
        }
    }
    /// <summary>
    /// Hides Twy and places the replacement 1.5 units to one side, keeping y: flipX true gives x +
    /// 1.5 and a flipped sprite, otherwise x − 1.5. Twy keeps its last transform while hidden, so
    /// every replacement, on every call, is placed relative to that same spot.
    /// </summary>
    void SpawnNewTwy(GameObject NewTwy)
    {
        Twy.gameObject.SetActive(false);
        if (Twy.SR.flipX)
        {
            NewTwy.GetComponent<SpriteRenderer>().flipX = true;
            NewTwy.transform.position = new Vector2(Twy.transform.position.x + 1.5f, Twy.transform.position.y);
        }
        else
        {
            NewTwy.transform.position = new Vector2(Twy.transform.position.x - 1.5f, Twy.transform.position.y);
        }
        NewTwy.SetActive(true);
    }
    /// <summary>
    /// Clears trying so Update stops re-showing Ask, hands the cursor back, and sets Twy.maygo to
    /// true, whereas Right leaves it false.
    /// </summary>
    public void Opposit()
    {
        Twy.maygo = true;
        trying = false;
        Exiting.needcursor = false;
        Cursor.visible = false;
        Ask.SetActive(false);
        ThinkingIfOpposit.gameObject.SetActive(true);
        OldSong.SetActive(false);
        NewSong1.SetActive(true);
    }
    public void Right()
    {
        Twy.maygo = false;
        trying = false;
        Exiting.needcursor = false;
        Cursor.visible = false;
        Ask.SetActive(false);
        ThinkinIfRight.gameObject.SetActive(true);
        OldSong.SetActive(false);
        NewSong2.SetActive(true);
    }
    /// <summary>
    /// Called every frame, so SpawnNewTwy repositions Cryingtwy every call. Phases run in order:
    /// wait out timer in seconds, raise blackAlpha by 0.01 per frame (100 frames), then move Luna
    /// and count fadeOut down together. These steps are per frame, not per second.
    /// </summary>
    void InitiateOpposit(GameObject Song)
    { 
        SpawnNewTwy(Cryingtwy);
        if (timer > 0)
        {
            timer -= Time.deltaTime;
        }
        else
        {
            if (blackAlpha < 1)
            {
                blackAlpha += 0.01f;
                blackscreen.gameObject.SetActive(true);
                blackscreen.color = new Color(0, 0, 0, blackAlpha);
            }
            else
            {
                // Luna shows until Luna_LookingDown is active, then hides on the following frame,
                // so the two sprites swap in place.
                if (!Luna_LookingDown.activeSelf)
                {
                    Luna.SetActive(true);
                }
                else
                {
                    Luna.SetActive(false);
                }
                Luna.transform.position =Vector2.Lerp(lunaStart,NeedToBe.position,lunaMove);
                if (lunaMove < 1)
                {
                    // 0.004 per frame brings Luna to NeedToBe in 250 frames. fadeOut is then about
                    // 1, just as blackscreen2 starts to show.
                    lunaMove += 0.004f;
                }
                else
                {
                    Luna_LookingDown.transform.position = Luna.transform.position;
                    Luna_LookingDown.SetActive(true);
                }
                if (fadeOut > 0)
                {
                    fadeOut -= 0.004f;
                    // 1/fadeOut-1 grows from 0 at fadeOut=2 to 1 at fadeOut=1, e.g. fadeOut=1.6
                    // gives alpha 0.25; outside that range the alpha is left untouched.
                    if (1/fadeOut-1 < 1 && 1/ fadeOut - 1 > 0)
                    { 
                        blackscreen2.gameObject.SetActive(true);
                        // For example, fadeOut 0.8 gives 1/0.8 − 1 = 0.25; the alpha is only
                        // between 0 and 1 while fadeOut falls from 1 to 0.5.
                        blackscreen2.color=new Color(0,0,0,1/fadeOut-1);
                    }
                    // Music fades only once fadeOut drops below the song's set volume, so it never
                    // jumps up; MusicVolume is disabled so it stops overriding the value.
                    if (fadeOut <= Song.GetComponent<MusicVolume>().volume)
                    {
                        Song.GetComponent<MusicVolume>().enabled = false;
                        Song.GetComponent<AudioSource>().volume = fadeOut;
                    }
                }
                else
                {
                    // Forces full black for the frame on which the scene load is requested.
                    blackscreen2.color = new Color(0, 0, 0, 1);
                    // Scene 8 is reached only after fadeOut hits zero, roughly 500 frames after the
                    // fade began.
                    SceneManager.LoadScene(8);
                }
            }
        }
    }
    /// <summary>
    /// Called every frame after ThinkinIfRight finishes. castingStarted makes CastingTwy and Think1
    /// start only once. flight rises by 0.005 per frame, so Things and BigMagic reach
    /// FlyingThingsPoint after 200 frames.
    /// </summary>
    void InitiateRight()
    {
        if (!castingStarted) 
        { 
            SpawnNewTwy(CastingTwy);
            Think1.SetActive(true);
            castingStarted = true;
        }
        // Twy is the hidden original, so this picks the same horn effect on every frame.
        if (Twy.SR.flipX)
        {
            HornMagic = Magic1;
        }
        else
        {
            HornMagic = Magic2;
        }
        HornMagic.SetActive(true);
        BigMagic.SetActive(true);
        if (flight < 1)
        {
            flight += 0.005f;
        }
        for (int i = 0; i < ThingsBefore.Length; i++)
        {
            Things[i].position = Vector2.Lerp(ThingsBefore[i], FlyingThingsPoint.position, flight);
        }
        BigMagic.transform.position = Vector2.Lerp(bigMagicStart, FlyingThingsPoint.position,flight);
        // Assigning the Vector2 Lerp result sets z to 0, so z is put back to -1 here.
        BigMagic.transform.position = new Vector3(BigMagic.transform.position.x, BigMagic.transform.position.y, -1);
        if (timer <= 1)
        {
            // This runs every frame once timer is 1 or less, so the x scale is multiplied again
            // and again. From 1 down to 0.8 it shrinks step by step, then by about 0.8 each frame
            // until BigMagic is hidden.
            BigMagic.transform.localScale = new Vector3(BigMagic.transform.localScale.x * timer, BigMagic.transform.localScale.y, 1);
        }
        if (timer > 0.8f)
        {
            timer -= 0.005f;
        }
        else
        {
            // Fades in white over 20 frames while whiteFade counts from 2 to 1 in 100 frames.
            if (whiteFade > 1)
            {
                // whiteAlpha reaches 1 after 20 frames; whiteFade needs 100 frames to drop from 2
                // to 1.
                if (whiteAlpha < 1)
                {
                    whiteAlpha += 0.05f;
                }
                Whitescreen.gameObject.SetActive(true);
                Whitescreen.color = new Color(1, 1, 1, whiteAlpha);
                whiteFade -= 0.01f;
            }
            else
            {
                // From here on, Things are snapped to UsedThingsPosition every frame.
                for(int i = 0; i < Things.Count; i++)
                {
                    Things[i].position = UsedThingsPosition[i].position;
                    Things[i].rotation= UsedThingsPosition[i].rotation;
                }
                CastingTwy.SetActive(false);
                if (!happySpawned)
                {
                    SpawnNewTwy(HappyTwy);
                    happySpawned = true;
                }
                HornMagic.SetActive(false);
                BigMagic.SetActive(false);
                Mane5.SetActive(true);
                // whiteFade now serves as the white alpha: it drops from about 1 by 0.1 per frame,
                // so the white is clear in about 10 frames.
                Whitescreen.color = new Color(1, 1, 1, whiteFade);
                if (whiteFade > 0)
                {
                    whiteFade -= 0.1f;
                }
                // Monologues play one after another, each branch waiting for the previous finished
                // flag: Think2, then Whyyy with Mane5Sprite, then Think3, which swaps HappyTwy for
                // PanicTwy.
                if (!Think2.finished)
                {
                    Think2.gameObject.SetActive(true);
                }
                else if(!Whyyy.finished)
                {
                    Mane5Sprite.gameObject.SetActive(true);
                    Whyyy.gameObject.SetActive(true);
                }
                else if (!Think3.finished)
                {
                    Mane5Sprite.gameObject.SetActive(false);
                    Think3.gameObject.SetActive(true);
                    HappyTwy.SetActive(false);
                    SpawnNewTwy(PanicTwy);
                }
                else if(count<OtherSprites.Length)
                {
                    // Each OtherSprites entry resets Whyyy's flags; on the next frame
                    // Whyyy.finished is false, so the branch above turns it on again. With 3
                    // sprites, Whyyy plays 4 times in all.
                    Mane5Sprite.gameObject.SetActive(true);
                    Mane5Sprite.sprite = OtherSprites[count];
                    count++;
                    Whyyy.i = 0;
                    Whyyy._finished = false;
                    Whyyy._finishedMonologue = false;
                    Whyyy.starting = false;
                    Whyyy.finished = false;
                }
                else
                {
                    // When every sprite has been shown, the Right path hands over to the
                    // fade-to-black sequence, with NewSong2 as the song to fade.
                    PanicTwy.SetActive(false);
                    Menu.SetActive(false);
                    Text.SetActive(false);
                    InitiateOpposit(NewSong2);
                }
            }
        }
    }
    /// <summary>
    /// Records the starting points for Luna, BigMagic and every Things entry. Both Initiate methods
    /// read these, so this must run first.
    /// </summary>
    void Start()
    {
        lunaStart=Luna.transform.position;
        bigMagicStart = BigMagic.transform.position;
        ThingsBefore = new Vector2[Things.Count];
        for (int i = 0; i < Things.Count; i++)
        {
            ThingsBefore[i] = Things[i].position;
        }
    }
    void Update()
    {
        // Only the choice input waits on Exiting.quiting; the two checks below run even while
        // quitting.
        if (!Exiting.quiting)
        {
            if (Table.activeSelf && OldSong.activeSelf && Input.GetKeyDown(KeyCode.E))
            {
                trying = true;
            }
            // While trying, every frame shows Ask and the cursor again and keeps Twy.maygo false,
            // until Opposit or Right clears trying.
            if (trying)
            {
                Ask.SetActive(true);
                Exiting.needcursor = true;
                Cursor.visible = true;
                Twy.maygo = false;
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    Opposit();
                }
                if (Input.GetKeyDown(KeyCode.Return))
                {
                    Right();
                }
            }
        }
        // Once a monologue has finished, its sequence is driven every frame until the scene loads.
        if (ThinkingIfOpposit.finished)
        {
            InitiateOpposit(NewSong1);
        }
        if (ThinkinIfRight.finished)
        {
            InitiateRight();
        }
    }
}
