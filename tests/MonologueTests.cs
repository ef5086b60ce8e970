/*
 * Plays monologue scripts frame by frame and checks the text typed letter by letter, the menu,
 * Twilight's maygo flag, the beep and the notebook. Scripts are wired through the Scene helpers
 * before the first Host.Frame, so their Start sees every field already set. Frames(s) advances s
 * seconds in slices of Step (0.02 s), and Tap holds a key for exactly one frame, so every timing
 * below is counted in whole frames.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The opening, the thoughts and the notebook, played frame by frame.</summary>
public class MonologueTests : Scene
{
	[Fact]
	public void TheOpeningTypesItsLinesThenShowsTheRoom ()
	{
		var opening = Add<StartingScript> ();
		Add<AudioSource> (opening.gameObject);
		// The beep clip is 0.01 s long, much shorter than a frame.
		opening.beep = Clip (0.01f);
		opening.Notebook = Obj (false);
		opening.twilight = Obj ();
		opening.room = Obj ();
		opening.soundrack = Obj ();
		opening.placetext = Add<Text> ();
		opening.text = new [] { "Ночь.", "Тишина." };
		// Each pause pairs with the line of the same index. The asserts time them in seconds:
		// "Ночь." is fully typed by 0.5 s, "Тишина." has begun about 1 s later, and the room is
		// shown 2.5 s after that.
		opening.pause = new [] { 1, 2 };
		Host.Frame (Step);
		// Nothing of the room shows while the lines are still typing.
		Assert.False (opening.twilight.activeSelf || opening.room.activeSelf || opening.soundrack.activeSelf);
		Assert.Equal ("Н", opening.placetext.text);
		Frames (0.5f);
		Assert.Equal ("Ночь.", opening.placetext.text);
		Frames (1);
		Assert.StartsWith ("Т", opening.placetext.text);
		Frames (2.5f);
		Assert.True (opening.Notebook.activeSelf && opening.twilight.activeSelf && opening.room.activeSelf && opening.soundrack.activeSelf);
		// Once finished, the opening turns off its own text and its own object.
		Assert.False (opening.placetext.enabled || opening.gameObject.activeSelf);
	}

	[Fact]
	public void AThoughtHoldsTwilightUntilSpaceHasGoneThroughItsLines ()
	{
		var twilight = Twilight ();
		// maygo starts true so the test can see the thought take it away.
		twilight.maygo = true;
		var exit = Exit ();
		var thought = Monologue<ThinkingScript> (exit, twilight, "Где я?", "Дома.", "Пора.");
		thought.clear = new [] { 1 };
		Host.Frame (Step);
		Assert.False (thought.placetext.enabled || thought.Menu.activeSelf);
		// The trigger is sent with a null collider, and the thought starts anyway.
		thought.gameObject.SendMessage ("OnTriggerEnter2D", null);
		Frames (1);
		Assert.True (thought.starting && thought.Menu.activeSelf && thought.placetext.enabled);
		Assert.False (twilight.maygo);
		Assert.Equal ("Где я?", thought.placetext.text);
		Tap (KeyCode.Space);
		Frames (1);
		Assert.Equal ("Где я?\nДома.", thought.placetext.text);
		Tap (KeyCode.Space);
		Frames (1);
		Assert.Equal ("Пора.", thought.placetext.text);
		// The first Escape and Space pair only hides the menu and the text box, and the object
		// stays active. The second pair ends the thought, gives maygo back and turns the object
		// off.
		Tap (KeyCode.Escape);
		Tap (KeyCode.Space);
		Assert.False (thought.Menu.activeSelf || thought.placetext.enabled);
		Assert.True (thought.gameObject.activeSelf);
		Tap (KeyCode.Escape);
		Tap (KeyCode.Space);
		Assert.True (thought.finished && twilight.maygo);
		Assert.False (thought.gameObject.activeSelf || thought.Menu.activeSelf);
	}

	[Fact]
	public void AThoughtWithoutTwilightPlaysByItselfAndAgainWhenReset ()
	{
		var thought = Monologue<ThinkingNoNeedTwilight> (Exit (), null, "Почему?", "Зачем?");
		// With DontUseSpace set, lines advance on time alone: both lines are done within about 3 s
		// without any key.
		thought.DontUseSpace = true;
		Frames (1);
		Assert.Equal ("Почему?", thought.placetext.text);
		Frames (2);
		Assert.True (thought.finished);
		Assert.False (thought.gameObject.activeSelf);
		// The replay Ressurection does.
		thought.i = 0;
		thought._finished = false;
		thought._finishedMonologue = false;
		thought.starting = false;
		thought.finished = false;
		thought.gameObject.SetActive (true);
		Frames (0.1f);
		Assert.Equal ("По", thought.placetext.text);
		Frames (3);
		Assert.True (thought.finished);
	}

	[Fact]
	public void TheBeepFollowsTheMenuSetting ()
	{
		// The beep's volume is read from SoundVolume, here 0.4.
		PlayerPrefs.SetFloat ("SoundVolume", 0.4f);
		var beeping = Monologue<ThinkingNoNeedTwilight> (Exit (), null, "Да.");
		Host.Frame (Step);
		Assert.True (beeping.GetComponent<AudioSource> ().isPlaying);
		Assert.Equal (0.4f, beeping.GetComponent<AudioSource> ().volume);
		// Setting pik to 0 silences the beep of the next monologue that starts.
		PlayerPrefs.SetInt ("pik", 0);
		var silent = Monologue<ThinkingNoNeedTwilight> (Exit (), null, "Нет.");
		Host.Frame (Step);
		Assert.False (silent.GetComponent<AudioSource> ().isPlaying);
	}

	[Fact]
	public void TheNotebookOpensAndTakesTimedNotesOnce ()
	{
		var notebook = Add<NotebookSystem> ();
		Add<AudioSource> (notebook.gameObject);
		notebook.Interface = Obj (false);
		notebook.TextNote = Add<Text> ();
		notebook.Write = Clip (0.5f);
		notebook.HelpText = Obj (false);
		// The note prefixes below, 9:05 for the first note and 9:04 for the second, come from
		// these two TimeCount fields.
		notebook.myTimeCount = new TimeCount { hours = 9, minutes = 4 };
		notebook.maxTimeCount = new TimeCount { hours = 9, minutes = 6 };
		// Holder keeps the thought's own Start and Update from running, so finished changes only
		// when the test sets it.
		var thought = Holder<ThinkingScript> ();
		var writing = Add<NotebookWriting> (notebook.gameObject);
		// thinkingScript selects whether a writing watches thinking or finding: the first watches
		// the thought, the second the found item.
		writing.thinkingScript = true;
		writing.thinking = thought;
		writing.text = "Я дома.";
		var finding = Holder<FindingThingScript> ();
		var second = Add<NotebookWriting> (notebook.gameObject);
		second.finding = finding;
		second.text = "Лампа.";
		// N toggles the notebook interface open and shut.
		Tap (KeyCode.N);
		Assert.True (notebook.Interface.activeSelf);
		Tap (KeyCode.N);
		Assert.False (notebook.Interface.activeSelf);
		thought.finished = true;
		Frames (0.1f);
		Assert.Equal ("9:05 - Я дома.\n", notebook.TextNote.text);
		// HelpText flags the new note and is gone again within 1.5 s.
		Assert.True (notebook.HelpText.activeSelf);
		Frames (1.5f);
		Assert.False (notebook.HelpText.activeSelf);
		// finished stays true through this minute, yet the note is written only once.
		Frames (60);
		finding.finished = true;
		Frames (0.1f);
		Assert.Equal ("9:05 - Я дома.\n9:04 - Лампа.\n", notebook.TextNote.text);
		// The second note adds its line without showing HelpText again.
		Assert.False (notebook.HelpText.activeSelf);
	}
}
