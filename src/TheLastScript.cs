/*
 * Counts timer down by frame time, 20 seconds unless set in the Inspector, then requests scene 0
 * on every frame from then on.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
public class TheLastScript : MonoBehaviour
{
    public float timer=20;
    private void Update()
    {
        if(timer>0)
        {
            timer -= Time.deltaTime;
        }
        else
        {
            SceneManager.LoadScene(0);
        }
    }
}
