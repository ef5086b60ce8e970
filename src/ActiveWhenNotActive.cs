/*
 * Keeps OtherObject hidden until SIF is finished, then shows it and disables itself. While
 * SIF.noseted holds, SIF is swapped out for OtherObject, and SIF comes back once OtherObject
 * finishes.
 */
using UnityEngine;

public class ActiveWhenNotActive : MonoBehaviour {

	[SerializeField]FindingThingScript OtherObject;
	[SerializeField]StoryImportantThing SIF;
	bool once = false;
	
	// Update is called once per frame
	void Update () {
		if (!SIF.finished)
        {
            if (!SIF.noseted)
                OtherObject.gameObject.SetActive(false);                
        }
        else
        {
            OtherObject.gameObject.SetActive(true);
            gameObject.SetActive(false);
        }
        
        if (SIF.noseted)
        {
            if (OtherObject.finished)
            {
                SIF.gameObject.SetActive(true);
                gameObject.SetActive(false);
            }
            else
            {
                // The swap runs only once, so later frames do not override other scripts' changes.
                if (!once)
                {
                    SIF.gameObject.SetActive(false);
                    OtherObject.gameObject.SetActive(true);
                    once = true;
                }
            }
        }
       
    }
}
