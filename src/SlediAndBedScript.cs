/*
 * Once any of the three TriggerSelf objects' FindingThingScript reports finished, this disables
 * OldTrigger every frame. If OldTrigger's FindingThingScript had started, it activates
 * UsedTrigger, otherwise NewTrigger, unless that trigger has already started.
 */
using UnityEngine;

public class SlediAndBedScript : MonoBehaviour
{ 
    public GameObject OldTrigger, NewTrigger, UsedTrigger;
	public GameObject TriggerSelf1, TriggerSelf2, TriggerSelf3;
    void Start()
    {
        UsedTrigger.SetActive(false);
        NewTrigger.SetActive(false);
    }

    void Update()
    {
        if(TriggerSelf1.GetComponent<FindingThingScript>().finished || TriggerSelf2.GetComponent<FindingThingScript>().finished || TriggerSelf3.GetComponent<FindingThingScript>().finished)
        {
            // GetComponent still finds the script after OldTrigger is deactivated, so its last
            // starting value keeps choosing the same branch.
            if (OldTrigger.GetComponent<FindingThingScript>().starting)
            {
                if (!UsedTrigger.GetComponent<FindingThingScript>().starting)
                {
                    UsedTrigger.SetActive(true);
                }
            }
            else
            {
                if (!NewTrigger.GetComponent<FindingThingScript>().starting)
                {
                    NewTrigger.SetActive(true);
                }
            }
            OldTrigger.SetActive(false);
        }
    }
}
