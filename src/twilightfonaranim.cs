/*
 * Feeds lamp state and aim direction into the Animators. Each frame, it first pushes the current
 * up, down and fonarOn flags to every active Animator. It then recomputes those flags from the
 * rooms. Room i is paired by index with FS.SR[i] and FS.Light[i].
 */
using UnityEngine;

public class twilightfonaranim : MonoBehaviour {

	public GameObject[] room;
	public  Animator[] anim;
	bool fonaron;

	bool _up;
	bool _down;

	fonarscript FS;


	// Use this for initialization
	void Start () {
		FS = GetComponent<fonarscript> ();

	}
	
	// Update is called once per frame
	void Update () {
		for (int i = 0; i < anim.Length; i++) {
			if (anim [i].isActiveAndEnabled) {
				anim [i].SetBool ("up", _up);
				anim [i].SetBool ("down", _down);
				anim [i].SetBool ("fonarOn", fonaron);
			}
		}
		for (int i = 0; i < room.Length; i++) {
			// Pressing F toggles the lamp once for each active room.
			if (Input.GetKeyDown (KeyCode.F) && room [i].activeSelf) {
				fonaron = !fonaron;
			}
			
			if (room [i].activeSelf) {
				// The sign of the light's rotation z means up or down. The meaning is mirrored
				// when the sprite is flipped. At exactly zero, the flags keep their previous
				// values.
				if (FS.SR [i].flipX == false) {
					if (FS.Light [i].transform.rotation.z > 0) {
						_up = true;
						_down = false;
					}
					if (FS.Light [i].transform.rotation.z < 0) {
						_up = false;
						_down = true;
					}
				} else {
					if (FS.Light [i].transform.rotation.z < 0) {
						_up = true;
						_down = false;
					}
					if (FS.Light [i].transform.rotation.z > 0) {
						_up = false;
						_down = true;
					}
				}
			}
		}

	}
}
