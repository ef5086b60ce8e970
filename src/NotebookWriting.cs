/*
 * Writes its text once to the NotebookSystem on the same GameObject, when its chosen source
 * reports that it is finished.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotebookWriting : MonoBehaviour
{
    public bool thinkingScript;
    public string text;
    public ThinkingScript thinking;
    public FindingThingScript finding;
    public StoryImportantThing story;
    /// <summary>
    /// Set after the note is written, so Update never writes the same note twice.
    /// </summary>
    bool onetime = false;

    NotebookSystem notebook;
    // Start is called before the first frame update
    void Start()
    {
        notebook = GetComponent<NotebookSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!onetime)
        {
            // An assigned story object takes priority over the thinkingScript flag; with neither
            // of them, the finding script is checked instead.
            if (story)
            {
                if (story.finished || story.noseted)
                {
                    notebook.NewNote(text);
                    onetime = true;

                }
            }
            else if (thinkingScript)
            {

                if (thinking.finished)
                {
                    notebook.NewNote(text);
                    onetime = true;

                }
            }
            else
            {

                if (finding.finished)
                {
                    notebook.NewNote(text);
                    onetime = true;

                }
            }
        }
    }
}
