/*
 * Shows the bed while a collider is inside this 2D trigger and hides it on exit.
 */
using UnityEngine;

public class RarityMainroomScript : MonoBehaviour
{
    public GameObject Bed;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Bed.SetActive(true);
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        Bed.SetActive(false);
    }
}
