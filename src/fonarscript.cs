using UnityEngine;

public class fonarscript : MonoBehaviour {

	public SpriteRenderer[] SR;
	public GameObject[] Light;
	public float speed = 60f;
	public float maxAngle = 45f;
	float angle;
	KeyCode up = KeyCode.LeftBracket;
	KeyCode down = KeyCode.RightBracket;

	// Use this for initialization
	void Start () {
		// The keys saved by the main menu's settings replace [ and ].
		if (PlayerPrefs.HasKey ("FonarKeyUp")) {
			up = (KeyCode)PlayerPrefs.GetInt ("FonarKeyUp");
		}
		if (PlayerPrefs.HasKey ("FonarKeyDown")) {
			down = (KeyCode)PlayerPrefs.GetInt ("FonarKeyDown");
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKey (up)) {
			angle = Mathf.Clamp (angle + speed * Time.deltaTime, -maxAngle, maxAngle);
		}
		if (Input.GetKey (down)) {
			angle = Mathf.Clamp (angle - speed * Time.deltaTime, -maxAngle, maxAngle);
		}
		// Up is a positive z rotation while the sprite faces right and a negative one when flipped.
		for (int i = 0; i < Light.Length; i++) {
			Light [i].transform.rotation = Quaternion.Euler (0, 0, SR [i].flipX ? -angle : angle);
		}
	}
}
