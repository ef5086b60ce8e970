/*
 * Swaps one set of character objects for another once the Trigger reports finished. While timer is
 * positive, it hides the Twilight objects and shows Animation 1.5 units to the facing side of
 * Twilight[0]. Once the timer runs out, it places NewTwilight[0] at Twilight[0]'s position and
 * facing and activates the new set and Think. It then swaps OldKomment for NewKomment if the old
 * one has not finished, and deactivates itself so this runs only once.
 */
using UnityEngine;
using UnityEngine.UI;

public class TwilightUnwearFreeWithoutSMS : MonoBehaviour {

	public FindingThingScript Trigger;
	public GameObject Think;
	public GameObject Animation;
	public GameObject[] Twilight;
	public GameObject[] NewTwilight;
	public FindingThingScript OldKomment;
	public FindingThingScript NewKomment;

	public float timer = 0;

	void Start() {
		Animation.SetActive (false);

	}

	// Update is called once per frame
	void Update () {
		if (Trigger.finished) {
			foreach (GameObject T in Twilight) {
				T.SetActive (false);
			}
			if (timer > 0) {
				timer -= Time.deltaTime;
				// A flipped sprite puts Animation at x + 1.5, and an unflipped one at x − 1.5.
				if (Twilight [0].GetComponent<SpriteRenderer> ().flipX == true) {
					Animation.GetComponent<SpriteRenderer> ().flipX = true;
					Animation.transform.position = new Vector2 (Twilight [0].transform.position.x + 1.5f, Twilight [0].transform.position.y);
				} else {
					Animation.transform.position = new Vector2 (Twilight [0].transform.position.x - 1.5f, Twilight [0].transform.position.y);
				}
				Animation.SetActive (true);
			} else {
				Animation.SetActive (false);
				NewTwilight [0].GetComponent<SpriteRenderer> ().flipX = Twilight [0].GetComponent<SpriteRenderer> ().flipX;
				NewTwilight[0].transform.position = Twilight [0].transform.position;
				foreach (GameObject t in NewTwilight) {
					t.SetActive (true);
				}
				Think.SetActive (true);
				// Only an unfinished comment is replaced; a finished one is left as it is.
				if (!OldKomment.finished) {
					OldKomment.gameObject.SetActive (false);
					NewKomment.gameObject.SetActive (true);
				}
				this.gameObject.SetActive (false);
			}


		}
	}

}
