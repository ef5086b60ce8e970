/*
 * Once the last book has been reached, activates the thinking object and deactivates the other
 * object and itself.
 */
using UnityEngine;

public class PinkieAfterReading : MonoBehaviour
{
    public PinkieBooksScript PBS;
    public ThinkingScript TS;
    public GameObject OtherObject;
    public FindingThingScript TriggerToBooks;
    // Update is called once per frame
    void Update()
    {
        if (PBS.lastBooklooked)
        {
            TS.gameObject.SetActive(true);
            OtherObject.SetActive(false);
            this.gameObject.SetActive(false);
        }
    }
}
