/*
 * Checks scripts that react to triggers: things and story items that play their lines on E, doors
 * that move Twilight between rooms, and watcher scripts that switch objects on or off when another
 * script's starting, finished, noseted or processing flag changes. Watched scripts are mostly
 * built with Holder, so only the test changes their flags. Several tests run the same scene twice
 * over oldStarted, with Host.Reset between passes, because the hand-over target depends on whether
 * the old trigger had started.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Inspectable things, story items, doors, and the scripts that hand one trigger over to another.</summary>
public class ThingTests : Scene
{
	[Fact]
	public void AThingLightsUpAndEPlaysItsLines ()
	{
		var twilight = Twilight ();
		twilight.maygo = true;
		var thing = Monologue<FindingThingScript> (Exit (), twilight, "Лампа.");
		// Thing is the highlight: it shows only while Twilight is inside the trigger.
		thing.Thing = Obj ();
		Host.Frame (Step);
		Assert.False (thing.Thing.activeSelf);
		thing.gameObject.SendMessage ("OnTriggerEnter2D", null);
		Assert.True (thing.Thing.activeSelf);
		thing.gameObject.SendMessage ("OnTriggerExit2D", null);
		// E pressed after leaving the trigger does nothing.
		Tap (KeyCode.E);
		Assert.False (thing.starting);
		thing.gameObject.SendMessage ("OnTriggerEnter2D", null);
		Tap (KeyCode.E);
		Assert.True (thing.starting && thing.Menu.activeSelf);
		Assert.False (thing.Thing.activeSelf || twilight.maygo);
		// Taps Space until all the lines have been read, at most 2000 times.
		ReadUntil (() => thing.finished);
		Assert.True (twilight.maygo);
		Assert.False (thing.gameObject.activeSelf || thing.Menu.activeSelf);
	}

	[Fact]
	public void AStoryItemIsKeptOnceOrDeclined ()
	{
		// The file is not created here; the story item writes its numbers into it.
		var way = Path.Combine (Path.GetTempPath (), Path.GetRandomFileName ());
		var exit = Exit ();
		var twilight = Twilight ();
		// Each call builds a fresh story item that shares exit, twilight and the save path, plays
		// its lines up to the question, and then answers it.
		StoryImportantThing Answer (string number, KeyCode answer)
		{
			var story = Monologue<StoryImportantThing> (exit, twilight, "Книга.");
			story.Thing = Obj ();
			story.OriginalThing = Obj ();
			story.Ask = Obj (false);
			story.way = way;
			story.number = number;
			Host.Frame (Step);
			story.gameObject.SendMessage ("OnTriggerEnter2D", null);
			Tap (KeyCode.E);
			ReadUntil (() => story.Ask.activeSelf);
			// While the question is up, the cursor is shown and Twilight is held.
			Assert.True (exit.needcursor);
			Assert.False (twilight.maygo);
			Tap (answer);
			Frames (0.2f);
			return story;
		}
		var first = Answer ("12", KeyCode.Return);
		Assert.True (first.finished && twilight.maygo);
		Assert.False (first.gameObject.activeSelf || first.OriginalThing.activeSelf || first.Ask.activeSelf || exit.needcursor);
		Answer ("1", KeyCode.Return);
		Answer ("12", KeyCode.Return);
		// Return keeps the item and appends its number with a space. "12" kept twice is stored
		// once, so the file reads "12 1 ".
		Assert.Equal ("12 1 ", File.ReadAllText (way));
		var declined = Answer ("3", KeyCode.Escape);
		Assert.True (declined.noseted && twilight.maygo);
		// Escape declines the item: noseted is set and Twilight is freed, but nothing is written
		// and the game does not quit.
		Assert.False (declined.finished || declined.Ask.activeSelf || exit.quiting);
		Assert.Equal ("12 1 ", File.ReadAllText (way));
	}

	[Fact]
	public void DoorsAndRoomsTakeTwilightThrough ()
	{
		var twilight = Obj ().transform;
		var door = Add<ThroughDoorScript> ();
		door.LastRoom = Obj ();
		door.NewRoom = Obj (false);
		door.Thing = Obj ();
		door.Twilight = twilight;
		door.NeedToBe = Obj ().transform;
		door.NeedToBe.position = new Vector3 (5, 1, 0);
		Host.Frame (Step);
		Assert.False (door.Thing.activeSelf);
		door.gameObject.SendMessage ("OnTriggerEnter2D", null);
		// E inside the door's trigger sets processing. On the next frame the rooms swap and
		// Twilight moves to NeedToBe.
		Tap (KeyCode.E);
		Assert.True (door.processing);
		Host.Frame (Step);
		Assert.False (door.processing || door.LastRoom.activeSelf);
		Assert.True (door.NewRoom.activeSelf);
		Assert.Equal (5, twilight.position.x);

		var window = Add<Room1toWindow> ();
		window.LastRoom = door.NewRoom;
		window.NewRoom = Obj (false);
		window.Alex = twilight;
		window.NeedToBe = Obj ().transform;
		window.NeedToBe.position = new Vector3 (-3, 0, 0);
		// The window needs no key: entering its trigger swaps the rooms and moves Twilight to x
		// −3.
		window.gameObject.SendMessage ("OnTriggerEnter2D", null);
		Assert.True (window.NewRoom.activeSelf);
		Assert.False (window.LastRoom.activeSelf);
		Assert.Equal (-3, twilight.position.x);

		var bedroom = Add<RarityMainroomScript> ();
		bedroom.Bed = Obj (false);
		// The bedroom gets a real Collider2D and shows Bed only between entering and leaving.
		bedroom.gameObject.SendMessage ("OnTriggerEnter2D", Add<Collider2D> ());
		Assert.True (bedroom.Bed.activeSelf);
		bedroom.gameObject.SendMessage ("OnTriggerExit2D", Add<Collider2D> ());
		Assert.False (bedroom.Bed.activeSelf);
	}

	[Fact]
	public void TheTVGivesWayToTheNewOrTheUsedTrigger ()
	{
		// If the old trigger had not started, a declined story item opens NewTrigger. If it had
		// started, a finished thought opens UsedTrigger. Either way, both the old trigger and the
		// TV turn off.
		foreach (var oldStarted in new [] { false, true }) {
			Host.Reset ();
			// A started old trigger here is a thought, a fresh one an item to find.
			var old = oldStarted ? (MonoBehaviour) Holder<ThinkingScript> () : Holder<FindingThingScript> ();
			Set (old, "starting", oldStarted);
			var tv = Add<TVScript> ();
			tv.OldTrigger = old.gameObject;
			tv.NewTrigger = Holder<FindingThingScript> ().gameObject;
			tv.UsedTrigger = Holder<FindingThingScript> ().gameObject;
			var story = Holder<StoryImportantThing> ();
			var thought = Holder<ThinkingScript> ();
			// TriggerSelf mixes script types; the TV reads each entry through whichever script it
			// holds.
			tv.TriggerSelf = new [] { story.gameObject, Holder<FindingThingScript> ().gameObject, thought.gameObject };
			Frames (0.1f);
			Assert.False (tv.NewTrigger.activeSelf || tv.UsedTrigger.activeSelf);
			if (oldStarted)
				thought.finished = true;
			else
				story.noseted = true;
			Frames (0.1f);
			Assert.Equal (!oldStarted, tv.NewTrigger.activeSelf);
			Assert.Equal (oldStarted, tv.UsedTrigger.activeSelf);
			Assert.False (old.gameObject.activeSelf || tv.gameObject.activeSelf);
		}
	}

	[Fact]
	public void SlediAndBedGiveWayOnceOneOfThreeIsFinished ()
	{
		foreach (var oldStarted in new [] { false, true }) {
			Host.Reset ();
			var old = Holder<FindingThingScript> ();
			old.starting = oldStarted;
			var script = Add<SlediAndBedScript> ();
			script.OldTrigger = old.gameObject;
			script.NewTrigger = Holder<FindingThingScript> ().gameObject;
			script.UsedTrigger = Holder<FindingThingScript> ().gameObject;
			script.TriggerSelf1 = Holder<FindingThingScript> ().gameObject;
			script.TriggerSelf2 = Holder<FindingThingScript> ().gameObject;
			script.TriggerSelf3 = Holder<FindingThingScript> ().gameObject;
			Frames (0.1f);
			Assert.False (script.NewTrigger.activeSelf || script.UsedTrigger.activeSelf);
			// Only the third of the three is finished, and that is enough to hand over.
			script.TriggerSelf3.GetComponent<FindingThingScript> ().finished = true;
			Host.Frame (Step);
			Assert.Equal (!oldStarted, script.NewTrigger.activeSelf);
			Assert.Equal (oldStarted, script.UsedTrigger.activeSelf);
			Assert.False (old.gameObject.activeSelf);
		}
	}

	[Fact]
	public void AStartedBookFinishesTheOldTrigger ()
	{
		foreach (var oldStarted in new [] { false, true }) {
			Host.Reset ();
			var old = Holder<FindingThingScript> ();
			old.starting = oldStarted;
			var book = Add<bookscript> ();
			book.Thing = new [] { Holder<FindingThingScript> (), Holder<FindingThingScript> () };
			book.OldTrigger = old.gameObject;
			book.Newtrigger = Obj (false);
			book.UsedTrigger = Obj (false);
			Frames (0.1f);
			Assert.True (book.gameObject.activeSelf);
			// A starting book thing settles the old trigger. If the old one had not started, it is
			// marked finished and hidden and Newtrigger opens. If it had started, it stays as it
			// was and UsedTrigger opens.
			book.Thing [1].starting = true;
			Frames (0.1f);
			Assert.Equal (!oldStarted, old.finished);
			Assert.Equal (oldStarted, old.gameObject.activeSelf);
			Assert.Equal (!oldStarted, book.Newtrigger.activeSelf);
			Assert.Equal (oldStarted, book.UsedTrigger.activeSelf);
			Assert.False (book.gameObject.activeSelf);
		}
	}

	[Fact]
	public void ADeclinedStoryItemHandsOverToAFindingTrigger ()
	{
		var watcher = Add<ActiveWhenNotActive> ();
		var story = Holder<StoryImportantThing> ();
		var finding = Holder<FindingThingScript> ();
		// SIF and OtherObject are set through Set, which also reaches non-public fields.
		Set (watcher, "SIF", story);
		Set (watcher, "OtherObject", finding);
		Host.Frame (Step);
		Assert.False (finding.gameObject.activeSelf);
		// A decline swaps the finding trigger in for the story item. Once that finding trigger is
		// finished, the story item comes back and the watcher turns itself off.
		story.noseted = true;
		Host.Frame (Step);
		Assert.True (finding.gameObject.activeSelf);
		Assert.False (story.gameObject.activeSelf);
		finding.finished = true;
		Host.Frame (Step);
		Assert.True (story.gameObject.activeSelf);
		Assert.False (watcher.gameObject.activeSelf);
	}

	[Fact]
	public void ADoorPassageHoldsAnObjectHiddenThirteenSeconds ()
	{
		var watcher = Add<ActiveWhenNotActive2> ();
		watcher.Trigger = Holder<ThroughDoorScript> ();
		watcher.Object = Obj (false);
		watcher.OtherObject = Obj ();
		Host.Frame (Step);
		// processing is true for a single frame. Object shows at once, and OtherObject stays
		// hidden for about 13 s: still hidden at 12.8 s, back by 13.1 s, when the watcher ends.
		watcher.Trigger.processing = true;
		Host.Frame (Step);
		watcher.Trigger.processing = false;
		Assert.True (watcher.Object.activeSelf);
		Frames (12.8f);
		Assert.False (watcher.OtherObject.activeSelf);
		Frames (0.3f);
		Assert.True (watcher.OtherObject.activeSelf);
		Assert.False (watcher.gameObject.activeSelf);
	}

	[Fact]
	public void PinkiesObjectReturnsOnceBothTriggersFinish ()
	{
		var check = Add<PinkieCheckTwoTriggers> ();
		check.Trigger1 = Holder<ThinkingScript> ();
		check.Trigger2 = Holder<FindingThingScript> ();
		check.ReturnableObject = Obj (false);
		// One finished trigger is not enough; both must be finished.
		check.Trigger2.finished = true;
		Host.Frame (Step);
		Assert.False (check.ReturnableObject.activeSelf);
		check.Trigger1.finished = true;
		Host.Frame (Step);
		Assert.True (check.ReturnableObject.activeSelf);
		Assert.False (check.gameObject.activeSelf);
	}

	[Fact]
	public void DPagesThroughPinkiesBooksThenHerThoughtStarts ()
	{
		var books = Add<PinkieBooksScript> ();
		books.books = new [] { Obj (), Obj (), Obj () };
		books.mainBookPosition = Obj ().transform;
		books.mainBookPosition.position = new Vector3 (2, 3, 0);
		var after = Add<PinkieAfterReading> ();
		after.PBS = books;
		after.TS = Holder<ThinkingScript> (false);
		after.OtherObject = Obj ();
		Host.Frame (Step);
		// The book on view is moved to mainBookPosition: books[0] to x 2 on the first frame,
		// books[1] to z −1 after one D, and books[2] to y 3 after the second.
		Assert.Equal (2, books.books [0].transform.position.x);
		Tap (KeyCode.D);
		Assert.Equal (-1, books.books [1].transform.position.z);
		Assert.False (books.lastBooklooked || after.TS.gameObject.activeSelf);
		Tap (KeyCode.D);
		Assert.Equal (3, books.books [2].transform.position.y);
		Host.Frame (Step);
		// One frame after the last book is viewed, PinkieAfterReading starts the thought and hides
		// OtherObject and itself.
		Assert.True (books.lastBooklooked && after.TS.gameObject.activeSelf);
		Assert.False (after.OtherObject.activeSelf || after.gameObject.activeSelf);
	}

	[Fact]
	public void TwilightChangesAfterHerTrigger ()
	{
		var change = Add<TwilightUnwearFreeWithoutSMS> ();
		change.Trigger = Holder<FindingThingScript> ();
		change.Think = Obj (false);
		change.Animation = Obj ();
		Add<SpriteRenderer> (change.Animation);
		var twilight = Add<SpriteRenderer> ();
		twilight.flipX = true;
		twilight.transform.position = new Vector3 (3, 1, 0);
		change.Twilight = new [] { twilight.gameObject };
		change.NewTwilight = new [] { Add<SpriteRenderer> (Obj (false)).gameObject, Obj (false) };
		change.OldKomment = Holder<FindingThingScript> ();
		change.NewKomment = Holder<FindingThingScript> (false);
		change.timer = 1;
		Host.Frame (Step);
		Assert.False (change.Animation.activeSelf);
		change.Trigger.finished = true;
		Host.Frame (Step);
		Assert.False (twilight.gameObject.activeSelf);
		Assert.True (change.Animation.activeSelf && change.Animation.GetComponent<SpriteRenderer> ().flipX);
		// The change animation copies the old sprite's flip and is placed 1.5 units to the right
		// of Twilight, at 3 + 1.5.
		Assert.Equal (4.5f, change.Animation.transform.position.x);
		// After timer's 1 s, the new Twilight appears where the old one stood, flipped the same
		// way, and the comment triggers swap.
		Frames (1);
		var newTwilight = change.NewTwilight [0];
		Assert.True (newTwilight.activeSelf && change.NewTwilight [1].activeSelf && change.Think.activeSelf);
		Assert.True (newTwilight.GetComponent<SpriteRenderer> ().flipX);
		Assert.Equal (3, newTwilight.transform.position.x);
		Assert.False (change.Animation.activeSelf || change.OldKomment.gameObject.activeSelf || change.gameObject.activeSelf);
		Assert.True (change.NewKomment.gameObject.activeSelf);
	}
}
