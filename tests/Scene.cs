using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps static state: the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Builds scenes on the engine stand-in as the inspector would join them, and plays frames.</summary>
public abstract class Scene
{
	protected const float Step = 0.02f;

	protected Scene ()
	{
		Host.Reset ();
	}

	protected static GameObject Obj (bool active = true)
	{
		var o = new GameObject ();
		o.SetActive (active);
		return o;
	}

	protected static T Add<T> (GameObject o = null) where T : Component, new()
	{
		return (o ?? new GameObject ()).AddComponent<T> ();
	}

	/// <summary>A script that only holds the state other scripts watch: its own Start and Update don't run.</summary>
	protected static T Holder<T> (bool active = true) where T : MonoBehaviour, new()
	{
		var holder = Add<T> (Obj (active));
		holder.enabled = false;
		return holder;
	}

	protected static AudioClip Clip (float length)
	{
		return new AudioClip { length = length };
	}

	protected static void Frames (float seconds)
	{
		for (float t = 0; t < seconds; t += Step)
			Host.Frame (Step);
	}

	protected static void Tap (KeyCode key)
	{
		Host.Press (key);
		Host.Frame (Step);
		Host.Release (key);
	}

	/// <summary>Taps Space, a frame at a time, until the condition holds.</summary>
	protected static void ReadUntil (System.Func<bool> done)
	{
		for (int n = 0; n < 2000 && !done (); n++)
			Tap (KeyCode.Space);
		Assert.True (done ());
	}

	/// <summary>Sets an inspector field, private ones too.</summary>
	protected static void Set (object target, string field, object value)
	{
		target.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue (target, value);
	}

	/// <summary>Twilight as she walks: sprite, animator, step sounds, body and collider.</summary>
	protected static TwilightAnimation Twilight ()
	{
		var twilight = Add<TwilightAnimation> ();
		var o = twilight.gameObject;
		Add<Animator> (o);
		Add<AudioSource> (o);
		Add<SpriteRenderer> (o);
		Add<Rigidbody2D> (o);
		Add<Collider2D> (o);
		twilight.Steps = new [] { Clip (0.2f), Clip (0.2f) };
		return twilight;
	}

	protected static ExitGame Exit ()
	{
		var exit = Add<ExitGame> ();
		exit.Menu = Obj ();
		return exit;
	}

	/// <summary>A monologue script with its text box, menu, beep and lines; MayGo where it has one.</summary>
	protected static T Monologue<T> (ExitGame exit, TwilightAnimation twilight, params string[] lines) where T : MonologueClass, new()
	{
		var monologue = Add<T> ();
		Add<AudioSource> (monologue.gameObject);
		monologue.beep = Clip (0.1f);
		Set (monologue, "placetext", Add<Text> ());
		Set (monologue, "Menu", Obj ());
		Set (monologue, "Exiting", exit);
		Set (monologue, "text", lines);
		Set (monologue, "clear", new int[0]);
		if (twilight != null)
			Set (monologue, "MayGo", twilight);
		return monologue;
	}
}
