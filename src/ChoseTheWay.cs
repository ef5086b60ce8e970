/*
 * Once Trigger is finished, it checks a save file at way. Unless the file holds all five digits 1
 * to 5, control passes to Way1. Otherwise Way2 runs, and when it finishes, each Object[i] in turn
 * is moved to Destination[i] while Twilight is held still. Each object is then handed to
 * _ressurection, which is enabled after the last one.
 */
using UnityEngine;
using System.IO;
using System.Text;

public class ChoseTheWay : MonoBehaviour
{
	public bool Testing;
	public string way;
	public ThinkingScript Trigger;
	public ThinkingScript Way1;
	public ThinkingScript Way2;
	public TwilightAnimation Twilight;
	public Transform[] Destination;
	public Transform[] Object;
	public Transform Magic;
	public GameObject Magic1;
	public GameObject Magic2;
	public Ressurection _ressurection;
	float timer = 0;
	int i = 0;
	string Info = string.Empty;

	/// <summary>
	/// Reads the file on every call, creating it if it is absent, and returns false only when the
	/// text contains each of '1' to '5'. An empty file leaves Info unchanged.
	/// </summary>
	bool CheckThings
	{
		get
		{
			FileStream fileStream = new FileStream (way, FileMode.OpenOrCreate);
			if (fileStream.Length != 0) {
				byte[] readBytes = new byte[fileStream.Length];
				fileStream.Read (readBytes, 0, readBytes.Length);
				Info = Encoding.Default.GetString (readBytes);
			}
			fileStream.Close ();

			if (Info.Contains ("1") && Info.Contains ("2") && Info.Contains ("3") && Info.Contains ("4") && Info.Contains ("5"))
				return false;
			else
				return true;
		}
	}
	GameObject HornMagic;
	void Update ()
	{
		if (Twilight.SR.flipX)
			HornMagic = Magic1;
		else
			HornMagic = Magic2;

		if (Trigger.finished)
		{
			if (CheckThings)
			{
				Way1.gameObject.SetActive(true);
				gameObject.SetActive (false);
			}
			else if (Way2.finished)
			{
				Vector2 pos = new Vector2(Twilight.transform.position.x,Twilight.transform.position.y+2);

				Object [i].position = Vector2.Lerp (pos, Destination[i].position, timer);

				if (timer<1f)
				{
					Twilight.maygo = false;
					// Testing jumps straight to the end. Otherwise 0.01 per frame takes about 100
					// frames, and Lerp's clamping then leaves the object at Destination[i].
					if (Testing)
						timer+=1;
					else
						timer += 0.01f;

					Object [i].gameObject.SetActive (true);

					Magic.gameObject.SetActive(true);
					HornMagic.SetActive (true);
					Magic.position = Object [i].position;
				}
				else
				{
					Twilight.maygo = true;
					Magic.gameObject.SetActive(false);
					HornMagic.SetActive (false);
					_ressurection.Things.Add(Object[i]);
					// Destination must be at least as long as Object, since both are indexed by i.
					if (i < Object.Length - 1) {
						i++;
						timer = 0;
					} else {
						_ressurection.gameObject.SetActive (true);
						gameObject.SetActive (false);
					}
				}
			}
			else
			{
				Way2.gameObject.SetActive(true);
			}
		}
	}
}
