using UnityEngine;

/// <summary>
/// A door the character goes through with E into the next room; processing is true from the press to
/// the frame she arrives.
/// </summary>
public class ThroughDoorScript : MonoBehaviour
{
    public GameObject LastRoom, NewRoom, Thing;
    public Transform Twilight, NeedToBe;
    public bool processing;

    void Start()
    {
        Thing.SetActive(false);
    }
    void OnTriggerEnter2D()
    {
        Thing.SetActive(true);
    }
    void OnTriggerExit2D()
    {
        Thing.SetActive(false);
    }
    void Update()
    {
        // The passage ends on the frame after E, so every script sees processing once.
        if (processing)
        {
            processing = false;
            NewRoom.SetActive(true);
            LastRoom.SetActive(false);
            Twilight.position = NeedToBe.position;
        }
        else if (Thing.activeSelf && Input.GetKeyDown(KeyCode.E))
        {
            processing = true;
        }
    }
}
