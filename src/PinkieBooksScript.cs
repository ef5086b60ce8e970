/*
 * Pages through the books with the D key, moving the current one to the main position.
 */
using UnityEngine;

public class PinkieBooksScript : MonoBehaviour
{
    public GameObject[] books;
    public bool lastBooklooked = false;
    int i = 0;
    public Transform mainBookPosition;
    // Update is called once per frame
    void Update()
    {
        if (i == books.Length-1)
            return;
        if (Input.GetKeyDown(KeyCode.D))
            i += 1;
        // Each later book sits one unit lower in z, so the third book (i = 2) is placed at z minus
        // 2.
        books[i].transform.position = new Vector3(mainBookPosition.position.x, mainBookPosition.position.y, mainBookPosition.position.z-i);
        if(i==books.Length-1)
        {
            lastBooklooked = true;
        }
    }
}
