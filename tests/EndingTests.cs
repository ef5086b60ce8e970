using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The exit menu, the music, the way to the end, the final choice and the last scene.</summary>
public class EndingTests : Scene
{
	[Fact]
	public void EscapeOpensAndClosesTheExitMenuAndReturnLeaves ()
	{
		var exit = Exit ();
		Host.Frame (Step);
		// Escape toggles the exit menu and the cursor together, so a second Escape must hide both.
		Tap (KeyCode.Escape);
		Assert.True (exit.quiting && exit.Menu.activeSelf && Cursor.visible);
		Tap (KeyCode.Escape);
		Assert.False (exit.quiting || exit.Menu.activeSelf || Cursor.visible);
		// While a script needs the cursor, Escape must not open the menu and the cursor must stay
		// visible.
		exit.needcursor = true;
		Tap (KeyCode.Escape);
		Assert.False (exit.quiting);
		Assert.True (Cursor.visible);
		exit.needcursor = false;
		// Return with the menu closed loads nothing. Only Return with the menu open loads scene 0.
		Tap (KeyCode.Return);
		Assert.Equal (-1, Host.LoadedScene);
		Tap (KeyCode.Escape);
		Tap (KeyCode.Return);
		Assert.Equal (0, Host.LoadedScene);
	}

	[Fact]
	public void TheSongTakesTheSavedMusicVolume ()
	{
		// The volume is saved before the first frame, so the song reads 0.3 as it starts.
		PlayerPrefs.SetFloat ("MusicVolume", 0.3f);
		var song = Add<MusicVolume> ();
		Add<AudioSource> (song.gameObject);
		Host.Frame (Step);
		Assert.Equal (0.3f, song.GetComponent<AudioSource> ().volume);
	}

	[Fact]
	public void TheWayDependsOnTheItemsKept ()
	{
		// Each call builds a fresh scene. kept is the save file's text of item numbers, each
		// followed by a space.
		ChoseTheWay Way (string kept)
		{
			Host.Reset ();
			var way = Add<ChoseTheWay> ();
			way.way = Path.GetTempFileName ();
			File.WriteAllText (way.way, kept);
			way.Testing = true;
			way.Trigger = Holder<ThinkingScript> ();
			way.Way1 = Holder<ThinkingScript> (false);
			way.Way2 = Holder<ThinkingScript> (false);
			way.Twilight = Twilight ();
			way.Twilight.maygo = true;
			// Destination[1] at x 4 is where Object[1] is expected once Way2 finishes.
			way.Destination = new [] { Obj ().transform, Obj ().transform };
			way.Destination [1].position = new Vector3 (4, 2, 0);
			way.Object = new [] { Obj (false).transform, Obj (false).transform };
			way.Magic = Obj ().transform;
			way.Magic1 = Obj ();
			way.Magic2 = Obj ();
			way._ressurection = Holder<Ressurection> (false);
			way._ressurection.Things = new List<Transform> ();
			// Neither way may show until the trigger thought is finished.
			Frames (0.1f);
			Assert.False (way.Way1.gameObject.activeSelf || way.Way2.gameObject.activeSelf);
			way.Trigger.finished = true;
			Host.Frame (Step);
			return way;
		}
		// Without item 3 the first way opens and this script turns itself off. With all five the
		// second way opens.
		var without3 = Way ("1 2 4 5 ");
		Assert.True (without3.Way1.gameObject.activeSelf);
		Assert.False (without3.gameObject.activeSelf || without3.Way2.gameObject.activeSelf);
		var all = Way ("5 3 1 2 4 ");
		Assert.True (all.Way2.gameObject.activeSelf);
		Assert.False (all.Way1.gameObject.activeSelf);
		all.Way2.finished = true;
		Host.Frame (Step);
		Assert.True (all.Object [0].gameObject.activeSelf && all.Magic.gameObject.activeSelf);
		Assert.False (all.Twilight.maygo);
		// After 0.2 s the objects are handed to the resurrection table as its Things, in order.
		Frames (0.2f);
		Assert.Equal (all.Object, all._ressurection.Things);
		Assert.Equal (4, all.Object [1].position.x);
		Assert.True (all._ressurection.gameObject.activeSelf && all.Twilight.maygo);
		Assert.False (all.gameObject.activeSelf || all.Magic.gameObject.activeSelf);
	}

	/// <summary>The table of the final choice, asked with E.</summary>
	static Ressurection Ask (ExitGame exit)
	{
		// This builds every field the table uses, then opens it with E while Twilight is inside
		// its trigger. The table must ask for the cursor and hold Twilight.
		var twilight = Twilight ();
		GameObject Song (bool active)
		{
			var song = Add<MusicVolume> (Obj (active)).gameObject;
			Add<AudioSource> (song);
			return song;
		}
		GameObject Sprite () => Add<SpriteRenderer> (Obj (false)).gameObject;
		T Thought<T> (TwilightAnimation held) where T : MonologueClass, new()
		{
			var thought = Monologue<T> (exit, held, "Решено.");
			thought.gameObject.SetActive (false);
			return thought;
		}
		var table = Add<Ressurection> ();
		table.Exiting = exit;
		table.Twy = twilight;
		table.OldSong = Song (true);
		table.NewSong1 = Song (false);
		table.NewSong2 = Song (false);
		table.Table = Obj (false);
		table.Ask = Obj (false);
		table.Cryingtwy = Sprite ();
		table.CastingTwy = Sprite ();
		table.HappyTwy = Sprite ();
		table.PanicTwy = Sprite ();
		table.ThinkingIfOpposit = Thought<ThinkingScript> (twilight);
		table.ThinkinIfRight = Thought<ThinkingScript> (twilight);
		table.Think1 = Obj (false);
		table.Think2 = Thought<ThinkingNoNeedTwilight> (null);
		table.Think3 = Thought<ThinkingNoNeedTwilight> (null);
		table.Whyyy = Thought<ThinkingNoNeedTwilight> (null);
		// These thoughts run without Space, so the endings play through on time alone.
		foreach (var thought in new [] { table.Think2, table.Think3, table.Whyyy })
			thought.DontUseSpace = true;
		table.blackscreen = Sprite ().GetComponent<SpriteRenderer> ();
		table.blackscreen2 = Sprite ().GetComponent<SpriteRenderer> ();
		table.FlyingThingsPoint = Obj ().transform;
		table.Things = new List<Transform> { Obj ().transform, Obj ().transform };
		table.UsedThingsPosition = new [] { Obj ().transform, Obj ().transform };
		// UsedThingsPosition[1] at x 7 is where Things[1] must land in the hopeful ending.
		table.UsedThingsPosition [1].position = new Vector3 (7, 1, 0);
		table.BigMagic = Obj ();
		table.Magic1 = Obj (false);
		table.Magic2 = Obj (false);
		table.Whitescreen = Add<RawImage> (Obj (false));
		table.Mane5 = Obj (false);
		table.Mane5Sprite = Sprite ().GetComponent<SpriteRenderer> ();
		table.OtherSprites = new [] { new Sprite (), new Sprite () };
		table.Menu = Obj ();
		table.Text = Obj ();
		table.Luna = Obj (false);
		table.Luna_LookingDown = Obj (false);
		table.NeedToBe = Obj ().transform;
		Host.Frame (Step);
		// The trigger is entered with Twilight's own collider, the one the table is given.
		table.gameObject.SendMessage ("OnTriggerEnter2D", twilight.GetComponent<Collider2D> ());
		Tap (KeyCode.E);
		Assert.True (table.Table.activeSelf && table.Ask.activeSelf && exit.needcursor);
		Assert.False (twilight.maygo);
		return table;
	}

	/// <summary>Lets the thought that the choice started play through, as entering its trigger starts it.</summary>
	static void Think (ThinkingScript thought)
	{
		Assert.True (thought.gameObject.activeSelf);
		// A null collider is enough to start a thought here.
		thought.gameObject.SendMessage ("OnTriggerEnter2D", null);
		ReadUntil (() => thought.finished);
	}

	[Fact]
	public void EscapeAtTheTableTakesTheSadEnding ()
	{
		var exit = Exit ();
		var table = Ask (exit);
		// Escape at the table picks the sad ending instead of opening the exit menu.
		Tap (KeyCode.Escape);
		Assert.False (exit.quiting || exit.needcursor || table.Ask.activeSelf || table.OldSong.activeSelf);
		Assert.True (table.NewSong1.activeSelf);
		Think (table.ThinkingIfOpposit);
		Frames (1);
		Assert.True (table.Cryingtwy.activeSelf);
		Assert.False (table.Twy.gameObject.activeSelf);
		// Twenty seconds on, the screen is fully black and the song has faded under 0.01 with its
		// MusicVolume off. Scene 8 is loaded by then.
		Frames (20);
		Assert.True (table.Luna_LookingDown.activeSelf);
		Assert.Equal (1, table.blackscreen2.color.a);
		Assert.False (table.NewSong1.GetComponent<MusicVolume> ().enabled);
		Assert.True (table.NewSong1.GetComponent<AudioSource> ().volume < 0.01f);
		Assert.Equal (8, Host.LoadedScene);
	}

	[Fact]
	public void ReturnAtTheTableTakesTheHopefulEnding ()
	{
		var exit = Exit ();
		var table = Ask (exit);
		Tap (KeyCode.Return);
		Assert.True (table.NewSong2.activeSelf);
		Assert.False (table.OldSong.activeSelf || table.Twy.maygo);
		Think (table.ThinkinIfRight);
		Frames (1);
		Assert.True (table.CastingTwy.activeSelf && table.Think1.activeSelf && table.BigMagic.activeSelf);
		// After 8 s Mane 5 shows and Things[1] has reached x 7.
		Frames (8);
		Assert.True (table.Mane5.activeSelf);
		Assert.Equal (7, table.Things [1].position.x);
		// A minute later the sprite is the second of OtherSprites and both closing thoughts have
		// finished.
		Frames (60);
		Assert.Same (table.OtherSprites [1], table.Mane5Sprite.sprite);
		Assert.True (table.Think3.finished && table.Whyyy.finished);
		Assert.False (table.PanicTwy.activeSelf);
		Assert.Equal (8, Host.LoadedScene);
	}

	[Fact]
	public void TheLastSceneGoesBackToTheMenu ()
	{
		var last = Add<TheLastScript> ();
		// With a 3 s timer nothing loads at 2.9 s, and the menu scene 0 loads by 3.1 s.
		last.timer = 3;
		Frames (2.9f);
		Assert.Equal (-1, Host.LoadedScene);
		Frames (0.2f);
		Assert.Equal (0, Host.LoadedScene);
	}
}
