/*
 * Entering the trigger switches the active room from LastRoom to NewRoom and moves Alex to
 * NeedToBe.
 */
using UnityEngine;
public class Room1toWindow : MonoBehaviour
{
    public GameObject LastRoom, NewRoom;
    public Transform Alex,NeedToBe;

    void OnTriggerEnter2D ()
    {
        NewRoom.SetActive (true);
		LastRoom.SetActive (false);
		Alex.position = NeedToBe.position;
    }
}
