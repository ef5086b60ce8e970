// Stand-in for the Unity engine: the UI elements the game's scripts fill and read.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		/// <summary>Height of one line of the default 14-point font.</summary>
		const float LineHeight = 16;
		public string text = string.Empty;

		/// <summary>The height the text's lines take; a closing line break adds none.</summary>
		public float preferredHeight {
			get { return LineHeight * text.TrimEnd ('\n').Split ('\n').Length; }
		}
	}

	public class InputField : Behaviour
	{
		public string text = string.Empty;

		/// <summary>Gives the field the keyboard's focus; here the host types into it.</summary>
		public void ActivateInputField ()
		{
		}
	}

	public class RawImage : Behaviour
	{
		public Color color = new Color (1, 1, 1, 1);
	}
}
