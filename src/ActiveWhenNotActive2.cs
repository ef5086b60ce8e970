/*
 * After Trigger.processing is seen once, Object is shown and OtherObject stays hidden for 13
 * seconds. Then OtherObject reappears and this object disables itself.
 */
using UnityEngine;

public class ActiveWhenNotActive2 : MonoBehaviour {

	public ThroughDoorScript Trigger;
	public GameObject Object;
	public GameObject OtherObject;
	bool start = false;
	float timer = 13f;
	void Update ()
    {
		if (Trigger.processing)
        {
			Object.SetActive (true);
			start = true;
		}
		if (start)
        {
			if(timer>0)
            {
				OtherObject.SetActive (false);
					timer -= Time.deltaTime;
			}
			else
            {
				OtherObject.SetActive (true);				
				gameObject.SetActive (false);
            }
		}
	}
}
