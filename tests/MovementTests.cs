/*
 * Holds keys through Host.Press and Host.Release and steps frames to check TwilightAnimation's
 * walking, fonarscript's beam rotation with the twilightfonaranim animator flags, and
 * ScripScript's floor creaks. Distances are checked with InRange, because the float loop in Frames
 * can run one frame more or fewer than the exact number of seconds.
 */
using UnityEngine;
using Xunit;

/// <summary>Walking, the flashlight and the creaks under Twilight's steps.</summary>
public class MovementTests : Scene
{
	[Fact]
	public void TwilightWalksRunsAndTurnsOnlyWhenSheMayGo ()
	{
		var twilight = Twilight ();
		var anim = twilight.GetComponent<Animator> ();
		Host.Press (KeyCode.D);
		Frames (0.5f);
		// D is held but maygo is false, so Twilight neither moves nor walks.
		Assert.Equal (0, twilight.transform.position.x);
		Assert.False (anim.GetBool ("walk"));
		twilight.maygo = true;
		Frames (0.5f);
		var walked = twilight.transform.position.x;
		// Walking covers about 10 units a second: 0.5 s gives about 5 units, give or take a frame.
		Assert.InRange (walked, 4.5f, 5.5f);
		Assert.True (anim.GetBool ("walk"));
		Assert.True (twilight.GetComponent<AudioSource> ().isPlaying);
		// The extra frame lets the shift take effect before the start point is read. Running
		// doubles the pace to about 10 units in 0.5 s and plays the animator at 1.5.
		Host.Press (KeyCode.LeftShift);
		Host.Frame (Step);
		walked = twilight.transform.position.x;
		Frames (0.5f);
		Assert.InRange (twilight.transform.position.x - walked, 9.5f, 10.5f);
		Assert.Equal (1.5f, anim.speed);
		Host.Release (KeyCode.LeftShift);
		Host.Release (KeyCode.D);
		Host.Press (KeyCode.A);
		Host.Press (KeyCode.W);
		Frames (0.1f);
		// Walking left flips the sprite and sets walkback, and W moves Twilight upward.
		Assert.True (twilight.SR.flipX);
		Assert.True (anim.GetBool ("walkback"));
		Assert.True (twilight.transform.position.y > 0);
		Host.Release (KeyCode.A);
		Host.Release (KeyCode.W);
		Frames (0.1f);
		// Once the keys are released, horizontal velocity is zero and both walk flags are off.
		Assert.Equal (0, twilight.GetComponent<Rigidbody2D> ().velocity.x);
		Assert.False (anim.GetBool ("walk") || anim.GetBool ("walkback"));
	}

	[Fact]
	public void FTurnsTheTorchAndTheKeysTurnItsBeam ()
	{
		var twilight = Twilight ();
		var torch = Add<fonarscript> (twilight.gameObject);
		var anim = Add<twilightfonaranim> (twilight.gameObject);
		var beam = Obj ().transform;
		// The SR and Light arrays pair by index: sprite 0 decides how beam 0 turns.
		torch.SR = new [] { twilight.GetComponent<SpriteRenderer> () };
		torch.Light = new [] { beam.gameObject };
		anim.room = new [] { Obj () };
		anim.anim = new [] { Add<Animator> () };
		Host.Frame (Step);
		Tap (KeyCode.F);
		Host.Frame (Step);
		Assert.True (anim.anim [0].GetBool ("fonarOn"));
		// Holding [ for 2 s leaves the beam at 45° about z. Quaternion components are compared to
		// four decimals, since the angle is built up from float steps.
		Host.Press (KeyCode.LeftBracket);
		Frames (2);
		Assert.Equal (Quaternion.Euler (0, 0, 45).z, beam.rotation.z, 4);
		Assert.True (anim.anim [0].GetBool ("up"));
		// With the sprite flipped, the same key turns the beam the other way, while "up" stays
		// set.
		torch.SR [0].flipX = true;
		Frames (0.1f);
		Assert.True (beam.rotation.z < 0);
		Assert.True (anim.anim [0].GetBool ("up"));
		Host.Release (KeyCode.LeftBracket);
		Host.Press (KeyCode.RightBracket);
		Frames (2);
		Assert.True (beam.rotation.z > 0);
		// ] turns the beam back and sets "down" while clearing "up".
		Assert.True (anim.anim [0].GetBool ("down"));
		Assert.False (anim.anim [0].GetBool ("up"));
		Tap (KeyCode.F);
		Host.Frame (Step);
		Assert.False (anim.anim [0].GetBool ("fonarOn"));
	}

	[Fact]
	public void TheBeamTurnsWithTheKeysSavedInTheMenu ()
	{
		// A saved FonarKeyUp replaces [: [ no longer turns the beam, but Q does. No FonarKeyDown
		// is saved, so ] still turns the beam down.
		PlayerPrefs.SetInt ("FonarKeyUp", (int)KeyCode.Q);
		var torch = Add<fonarscript> ();
		torch.SR = new [] { Add<SpriteRenderer> () };
		torch.Light = new [] { Obj () };
		Host.Press (KeyCode.LeftBracket);
		Frames (0.5f);
		Assert.Equal (0, torch.Light [0].transform.rotation.z);
		Host.Press (KeyCode.Q);
		Frames (0.5f);
		Assert.True (torch.Light [0].transform.rotation.z > 0);
		// Both keys are held for a frame, then Q is released so only ] acts.
		Host.Press (KeyCode.RightBracket);
		Host.Release (KeyCode.Q);
		Frames (1);
		Assert.True (torch.Light [0].transform.rotation.z < 0);
	}

	[Fact]
	public void TheFloorCreaksUnderStepsInsideItsArea ()
	{
		var twilight = Twilight ();
		twilight.maygo = true;
		var creaks = Add<ScripScript> ();
		var sound = Add<AudioSource> (creaks.gameObject);
		creaks.Anim = twilight;
		creaks.scrips = new [] { Clip (0.3f), Clip (0.3f) };
		creaks.timer = 0.1f;
		Host.Press (KeyCode.D);
		// Listens for 2 s, which is 100 frames. A 0.3 s clip can start and stop between two
		// checks, so it records whether the sound played in any frame.
		bool Creaks ()
		{
			var heard = false;
			for (float t = 0; t < 2; t += Step) {
				Host.Frame (Step);
				heard |= sound.isPlaying;
			}
			return heard;
		}
		// Walking outside the trigger area never creaks.
		Assert.False (Creaks ());
		creaks.gameObject.SendMessage ("OnTriggerEnter2D", twilight.GetComponent<Collider2D> ());
		Assert.True (Creaks ());
		creaks.gameObject.SendMessage ("OnTriggerExit2D", twilight.GetComponent<Collider2D> ());
		// This half-second lets a playing 0.3 s creak end before listening again.
		Frames (0.5f);
		Assert.False (Creaks ());
	}
}
