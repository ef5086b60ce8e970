/*
 * Polls one entry of Thing per frame. Once one is starting, it either activates UsedTrigger, or
 * finishes and hides OldTrigger and activates Newtrigger. Then it disables itself.
 */
using UnityEngine;

public class bookscript : MonoBehaviour
{

	public FindingThingScript[] Thing;
	public GameObject Newtrigger;
	public GameObject OldTrigger;
	public GameObject UsedTrigger;

	int i = 0;

	// Update is called once per frame
	void Update () {
	
		if(Thing[i].starting){

			if (OldTrigger.GetComponent<FindingThingScript> ().starting) {
				UsedTrigger.SetActive(true);
				gameObject.SetActive (false);
			} else {
				  OldTrigger.GetComponent<FindingThingScript> ().finished = true;
				  OldTrigger.SetActive(false);
				  Newtrigger.SetActive(true);
				  gameObject.SetActive(false);
			  }
		}
		// Advances round-robin, so each element is checked once every Thing.Length frames.
		if(i<Thing.Length-1)
			i++;
		else
			i=0;
	}
}
