using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Exit menu of a level: Escape opens and closes it unless a question is open (needcursor), and Return
/// in it leaves to the main menu.
/// </summary>
public class ExitGame : MonoBehaviour
{
    public GameObject Menu;
    public bool quiting, needcursor;

    void Start()
    {
        Menu.SetActive(false);
    }
    void Update()
    {
        if (!needcursor && Input.GetKeyDown(KeyCode.Escape))
        {
            quiting = !quiting;
            Menu.SetActive(quiting);
        }
        if (quiting && Input.GetKeyDown(KeyCode.Return))
        {
            SceneManager.LoadScene(0);
        }
        Cursor.visible = quiting || needcursor;
    }
}
