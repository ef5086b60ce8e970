/*
 * Checks one TriggerSelf entry per frame, in turn. When that entry is done (a StoryImportantThing
 * finished or declined, or a FindingThingScript or ThinkingScript finished), StartNewTrigger swaps
 * OldTrigger for UsedTrigger or NewTrigger and turns this object off. Each trigger's type is found
 * by which of those three components it has.
 */
using UnityEngine;

public class TVScript : MonoBehaviour
{
    public GameObject OldTrigger, NewTrigger, UsedTrigger;
    public GameObject[] TriggerSelf;
    /// <summary>
    /// With n entries, each is checked once every n frames. TriggerSelf needs at least one entry,
    /// because an index is read every frame.
    /// </summary>
    int i = 0;
    /// <summary>
    /// Both follow-up triggers start hidden, so only StartNewTrigger can activate them.
    /// </summary>
    void Start()
    {
        UsedTrigger.SetActive(false);
        NewTrigger.SetActive(false);
    }
    /// <summary>
    /// If OldTrigger's script had started, UsedTrigger is the target, otherwise NewTrigger. The
    /// three component checks on the target are independent: it is activated if any of them shows
    /// starting false, and a target with none of the three is never activated.
    /// </summary>
    void StartNewTrigger()
    {
        // StoryImportantThing is checked first; only when OldTrigger has none is
        // FindingThingScript or ThinkingScript used.
        if (OldTrigger.GetComponent<StoryImportantThing>())
        {
            if (OldTrigger.GetComponent<StoryImportantThing>().starting)
            {
                if (UsedTrigger.GetComponent<FindingThingScript>())
                {
                    if (!UsedTrigger.GetComponent<FindingThingScript>().starting)
                    {
                        UsedTrigger.SetActive(true);
                    }
                }
                if (UsedTrigger.GetComponent<StoryImportantThing>())
                {
                    if (!UsedTrigger.GetComponent<StoryImportantThing>().starting)
                    {
                        UsedTrigger.SetActive(true);
                    }
                }
                if (UsedTrigger.GetComponent<ThinkingScript>())
                {
                    if (!UsedTrigger.GetComponent<ThinkingScript>().starting)
                    {
                        UsedTrigger.SetActive(true);
                    }
                }
            }
            else
            {
                if (NewTrigger.GetComponent<FindingThingScript>())
                {
                    if (!NewTrigger.GetComponent<FindingThingScript>().starting)
                    {
                        NewTrigger.SetActive(true);
                    }
                }
                if (NewTrigger.GetComponent<StoryImportantThing>())
                {
                    if (!NewTrigger.GetComponent<StoryImportantThing>().starting)
                    {
                        NewTrigger.SetActive(true);
                    }
                }
                if (NewTrigger.GetComponent<ThinkingScript>())
                {
                    if (!NewTrigger.GetComponent<ThinkingScript>().starting)
                    {
                        NewTrigger.SetActive(true);
                    }
                }
            }
            OldTrigger.SetActive(false);
        }
        else if (OldTrigger.GetComponent<FindingThingScript>() || OldTrigger.GetComponent<ThinkingScript>())
        {
            // Reads starting from FindingThingScript when present, otherwise from ThinkingScript.
            if (OldTrigger.GetComponent<FindingThingScript>() ? OldTrigger.GetComponent<FindingThingScript>().starting : OldTrigger.GetComponent<ThinkingScript>().starting)
            {
                if (UsedTrigger.GetComponent<FindingThingScript>())
                {
                    if (!UsedTrigger.GetComponent<FindingThingScript>().starting)
                    {
                        UsedTrigger.SetActive(true);
                    }
                }
                if (UsedTrigger.GetComponent<StoryImportantThing>())
                {
                    if (!UsedTrigger.GetComponent<StoryImportantThing>().starting)
                    {
                        UsedTrigger.SetActive(true);
                    }
                }
                if (UsedTrigger.GetComponent<ThinkingScript>())
                {
                    if (!UsedTrigger.GetComponent<ThinkingScript>().starting)
                    {
                        UsedTrigger.SetActive(true);
                    }
                }
            }
            else
            {
                if (NewTrigger.GetComponent<FindingThingScript>())
                {
                    if (!NewTrigger.GetComponent<FindingThingScript>().starting)
                    {
                        NewTrigger.SetActive(true);
                    }
                }
                if (NewTrigger.GetComponent<StoryImportantThing>())
                {
                    if (!NewTrigger.GetComponent<StoryImportantThing>().starting)
                    {
                        NewTrigger.SetActive(true);
                    }
                }
                if (NewTrigger.GetComponent<ThinkingScript>())
                {
                    if (!NewTrigger.GetComponent<ThinkingScript>().starting)
                    {
                        NewTrigger.SetActive(true);
                    }
                }
            }
            OldTrigger.SetActive(false);
        }
        // Runs even when OldTrigger has none of the three scripts. Deactivating stops Update, so
        // the swap happens only once.
        gameObject.SetActive(false);
    }
    void Update()
    {
        if (TriggerSelf[i].GetComponent<StoryImportantThing>())
        {
            if (TriggerSelf[i].GetComponent<StoryImportantThing>().finished)
            {
                StartNewTrigger();
            }
            else if (TriggerSelf[i].GetComponent<StoryImportantThing>().noseted)
            {
                StartNewTrigger();
            }
        }
        else if (TriggerSelf[i].GetComponent<FindingThingScript>())
        {
            if (TriggerSelf[i].GetComponent<FindingThingScript>().finished)
            {
                StartNewTrigger();
            }
        }
        else if (TriggerSelf[i].GetComponent<ThinkingScript>())
        {
            if (TriggerSelf[i].GetComponent<ThinkingScript>().finished)
            {
                StartNewTrigger();
            }
        }
        if (i < TriggerSelf.Length-1)
        {
            i++;
        }
        else { i = 0; }
    }
}
