/*
 * Waits until both triggers have finished, then activates the returnable object and disables its
 * own GameObject, which ends the check.
 */
using UnityEngine;

public class PinkieCheckTwoTriggers : MonoBehaviour
{
    public ThinkingScript Trigger1;
    public FindingThingScript Trigger2;
    public GameObject ReturnableObject;
    // Update is called once per frame
    void Update()
    {
        if(Trigger1.finished && Trigger2.finished)
        {
            ReturnableObject.SetActive(true);
            this.gameObject.SetActive(false);
        }
    }
}
