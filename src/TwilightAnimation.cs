/*
 * Moves a 2D character from the horizontal and vertical input axes while maygo is true, and drives
 * its Animator flags, sprite facing and footstep sounds. FixedUpdate first sends the flags
 * computed on the previous step to the Animator, then recomputes them, so the animation trails
 * input by one physics step. A turn is requested on one step and the sprite flip happens on the
 * next. One countdown timer and one clip index are shared by horizontal and vertical movement.
 * With no input, or when maygo is false, the Rigidbody2D is put to sleep.
 */
using UnityEngine;

public class TwilightAnimation : MonoBehaviour {

	Animator anim;
	AudioSource audios;
	public float MaxSpeed = 10f;
	public bool maygo = false;
	/// <summary>
	/// Speed multiplier: 1 for walking, 2 while LeftShift is held.
	/// </summary>
	public float running = 1f; 
	public AudioClip[] Steps;
	[HideInInspector] public SpriteRenderer SR;
	/// <summary>
	/// Seconds left until the next footstep clip plays.
	/// </summary>
	float timer = 0.3f;
	/// <summary>
	/// Index into Steps of the next clip to play.
	/// </summary>
	int i = 0;


	bool _walk; 
	bool _walkback;
	bool _walkforward;
	/// <summary>
	/// Set when input points against the sprite's facing; consumed at the start of the next step.
	/// </summary>
	bool turn;

	void Start () {
		anim = GetComponent<Animator> ();
		audios = GetComponent<AudioSource> ();
		SR = GetComponent<SpriteRenderer> ();
		turn = false;
		if (PlayerPrefs.HasKey ("SoundVolume")) {
			audios.volume = PlayerPrefs.GetFloat ("SoundVolume");
		}
	}

	void FixedUpdate() {
		anim.SetBool ("walk", _walk);
		anim.SetBool ("walkback", _walkback);
		anim.SetBool ("walkforward", _walkforward);

		if (maygo) {
			if (turn) {
				SR.flipX = !SR.flipX;
				turn = false;
			}

			if (Input.GetAxis ("Horizontal") != 0) {
				if (Input.GetAxis ("Vertical") == 0) {
					_walk = true;
				}
				if (SR.flipX == false && Input.GetAxis ("Horizontal") < 0) {
					turn = true;
				}

				if (SR.flipX == true && Input.GetAxis ("Horizontal") > 0) {
					turn = true;
				}

				// Uses running from the previous step, because running is updated only after this
				// line.
				GetComponent<Rigidbody2D> ().velocity = new Vector2 (Input.GetAxis ("Horizontal") * MaxSpeed * running, GetComponent<Rigidbody2D> ().velocity.y);

				if (Input.GetKey (KeyCode.LeftShift)) {
					running = 2;
				} else {
					running = 1;
				}

				// Walking gives 1/2 + 0.5 = 1, and running gives 2/2 + 0.5 = 1.5 animation speed.
				anim.speed = running / 2 + 0.5f;

				// Inside FixedUpdate, Time.deltaTime is the fixed timestep, so this counts down in
				// physics steps.
				if (timer > 0) {
					timer -= Time.deltaTime;
				} else {
					audios.PlayOneShot (Steps [i]);
					if (i < Steps.Length - 1) {
						i++;
					} else {
						i = 0;
					}
					// Purely horizontal steps are spaced 0.5 s apart, and diagonal steps 0.3 s
					// apart.
					if (Input.GetAxis ("Vertical") == 0) {
						timer = 0.5f;
					} else {
						timer = 0.3f;
					}	

				}
			} else {
				_walk = false;

			}
			if (Input.GetAxis ("Vertical") != 0) {
				
				GetComponent<Rigidbody2D> ().velocity = new Vector2 (GetComponent<Rigidbody2D> ().velocity.x, Input.GetAxis ("Vertical") * MaxSpeed);
				if (Input.GetAxis ("Vertical") < 0) {
					_walkforward = true;
					_walk = true;
				}
				if (Input.GetAxis ("Vertical") > 0) {
					_walkback = true;
					_walk = true;
				} 
				// Plays footsteps only when there is no horizontal input, so a diagonal move does
				// not advance the shared timer twice.
				if (Input.GetAxis ("Horizontal") == 0) {
					if (timer > 0) {
						timer -= Time.deltaTime;
					} else {
						audios.PlayOneShot (Steps [i]);
						if (i < Steps.Length - 1) {
							i++;
						} else {
							i = 0;
						}
						timer = 0.3f;
					}

				}
			} else {
				_walkforward = false;
				_walkback = false;
			}
			if (Input.GetAxis ("Vertical") == 0 && Input.GetAxis ("Horizontal") == 0) {
				GetComponent<Rigidbody2D> ().Sleep ();
			}


		} else {
			_walk = false;
			_walkback = false;
			_walkforward = false;
			GetComponent<Rigidbody2D> ().Sleep ();
		}



	}
	



}
