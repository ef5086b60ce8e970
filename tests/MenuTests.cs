/*
 * Drives MainMenu by feeding it typed commands through Type and checking the console text each
 * call returns. It then checks what those commands leave behind in PlayerPrefs, in the save file
 * and in Host. Each test gets a fresh MainMenu bound to its own temporary file, and the Scene base
 * constructor resets Host before that. Some commands take two steps: a "настроить" command waits,
 * and the next Type call is read as its answer, so the order of calls within a test matters.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The main menu's console, typed into as the example joins it.</summary>
public class MenuTests : Scene
{
	/// <summary>
	/// GetTempFileName creates an empty file with a unique name, so each test's save is its own.
	/// Field initializers run before the constructor body, so way is already set when MainMenu
	/// receives it.
	/// </summary>
	readonly string way = Path.GetTempFileName ();
	readonly MainMenu menu;

	public MenuTests ()
	{
		menu = new MainMenu (way);
	}

	[Fact]
	public void HelpListsTheCommands ()
	{
		// Every spelling must give the same help text, and each reply opens by echoing the command
		// after "- ", which is what StartsWith checks.
		foreach (var word in new [] { "help", "помощь", "помоги", "помогите" }) {
			var text = menu.Type (word);
			Assert.StartsWith ("- " + word + "\nДобро пожаловать в главное меню игры.", text);
			Assert.Contains ("начать или start -- начать игру", text);
		}
	}

	[Fact]
	public void NewGameErasesTheSaveAndLoadsTheFirstScene ()
	{
		// Seeds a save with two entries and some prefs, so the test can see the new game wipe
		// them.
		File.WriteAllText (way, "1 2 ");
		PlayerPrefs.SetFloat ("SoundVolume", 0.5f);
		PlayerPrefs.SetInt ("LevelsSave", 3);
		var text = menu.Type ("начать");
		Assert.Contains ("Создание новой точки сохранения...\nЗапуск...", text);
		// GetInt returns 0 for a missing key too, so HasKey is asserted as well: the prefs are
		// cleared, but LevelsSave must exist with the value 0.
		Assert.False (PlayerPrefs.HasKey ("SoundVolume"));
		Assert.Equal (0, PlayerPrefs.GetInt ("LevelsSave"));
		Assert.True (PlayerPrefs.HasKey ("LevelsSave"));
		Assert.Equal (string.Empty, File.ReadAllText (way));
		Assert.Equal (1, Host.LoadedScene);
	}

	[Fact]
	public void ContinueLoadsTheFirstSceneAtOnce ()
	{
		// Continue must leave the save file exactly as it found it.
		File.WriteAllText (way, "1 ");
		Assert.Contains ("- продолжить\nИнициализация...", menu.Type ("продолжить"));
		Assert.Equal (1, Host.LoadedScene);
		Assert.Equal ("1 ", File.ReadAllText (way));
	}

	[Fact]
	public void SettingsListTheSettings ()
	{
		var text = menu.Type ("настройки");
		Assert.StartsWith ("- настройки\nДобро пожаловать в настройки игры.", text);
		Assert.Contains ("настроить музыку -- настроить громкость игровой музыки", text);
	}

	[Fact]
	public void FlashlightKeysAreSavedUnlessTaken ()
	{
		// The prompt arms the menu, and the next typed character is taken as the key to bind.
		Assert.StartsWith ("Нажмите на клавишу, которая будет отвечать за поворот луча фонарика вверх", menu.Type ("настроить вверх"));
		Assert.Contains ("Клавиша настроена.", menu.Type ("q"));
		Assert.Equal ((int)KeyCode.Q, PlayerPrefs.GetInt ("FonarKeyUp"));
		menu.Type ("настроить вниз");
		// q is already bound to up, so binding it to down is refused. The test re-enters the
		// command before each try.
		Assert.Contains ("Клавиша занята.", menu.Type ("q"));
		menu.Type ("настроить вниз");
		// e is refused as well, although this test never bound it. Neither refusal stores
		// FonarKeyDown.
		Assert.Contains ("Клавиша занята.", menu.Type ("e"));
		Assert.False (PlayerPrefs.HasKey ("FonarKeyDown"));
		menu.Type ("настроить вниз");
		Assert.Contains ("Клавиша настроена.", menu.Type ("z"));
		Assert.Equal ((int)KeyCode.Z, PlayerPrefs.GetInt ("FonarKeyDown"));
	}

	[Fact]
	public void VolumesAreSavedRefusedOverAHundredOrCancelled ()
	{
		Assert.Contains ("громкость = [число]", menu.Type ("настроить звуки"));
		// The percentage is divided by 100: typing 75 stores 0.75.
		Assert.EndsWith ("Звуки настроены.\n", menu.Type ("громкость = 75"));
		Assert.Equal (0.75f, PlayerPrefs.GetFloat ("SoundVolume"));
		// Reopening the setting shows the stored value multiplied back to 75.
		Assert.Contains ("Громкость звуков на данный момент = 75", menu.Type ("настроить звуки"));
		Assert.EndsWith ("Отмена операции настройки звука...", menu.Type ("потом"));
		menu.Type ("настроить музыку");
		// 150 is over 100, so it is refused with an error and MusicVolume is never written.
		Assert.EndsWith ("Произошла ошибка, повторите попытку снова.\n", menu.Type ("громкость = 150"));
		Assert.False (PlayerPrefs.HasKey ("MusicVolume"));
		menu.Type ("настроить музыку");
		Assert.EndsWith ("Музыка настроена.\n", menu.Type ("громкость = 5"));
		Assert.Equal (0.05f, PlayerPrefs.GetFloat ("MusicVolume"));
		// Setting the music volume leaves the sound volume untouched.
		Assert.Equal (0.75f, PlayerPrefs.GetFloat ("SoundVolume"));
	}

	[Fact]
	public void TheTypingBeepIsTurnedOffAndOn ()
	{
		Assert.EndsWith ("Пикание выключено", menu.Type ("выключить пикание"));
		// The beep flag is stored as the integer 0 or 1 under "pik".
		Assert.Equal (0, PlayerPrefs.GetInt ("pik"));
		Assert.EndsWith ("Пикание включено", menu.Type ("включить пикание"));
		Assert.Equal (1, PlayerPrefs.GetInt ("pik"));
	}

	[Fact]
	public void HowToPlayShowsTheFlashlightKeys ()
	{
		// With no keys saved, the text names [ and ]. After binding, it prints the KeyCode names
		// LeftBracket and RightBracket, followed by a space before the newline.
		Assert.EndsWith ("Клавиши [ и ] отвечают за поворот луча фонарика", menu.Type ("how to play"));
		menu.Type ("настроить вверх");
		menu.Type ("[");
		menu.Type ("настроить вниз");
		menu.Type ("]");
		Assert.EndsWith ("Клавиши LeftBracket и RightBracket отвечают за поворот луча фонарика \n", menu.Type ("управление"));
	}

	[Fact]
	public void ExitQuitsAfterASecond ()
	{
		Assert.EndsWith ("- exit\nЗакрытие...\n", menu.Type ("exit"));
		// QuitAsked is checked straight after Type returns.
		Assert.True (Host.QuitAsked);
	}

	[Fact]
	public void SmallTalkAndNotesAreAnswered ()
	{
		// Input is lowercased before it is matched and echoed: "Привет" comes back as "- привет".
		Assert.EndsWith ("- привет\nДрасте.\n", menu.Type ("Привет"));
		Assert.EndsWith ("Заметка №2: Одной из самых важных частей любого создания является чувство собственного достоинства.\n", menu.Type ("рэрити"));
		Assert.EndsWith ("Да так. Отвечаю на глупые вопросы.\n", menu.Type ("что делаешь"));
	}

	[Fact]
	public void TheLogIsWipedOnceItOverflows ()
	{
		// After seven replies have built up, the eighth call returns only its own exchange, so the
		// log was cleared rather than appended to.
		for (int n = 0; n < 7; n++)
			menu.Type ("привет");
		Assert.Equal ("- привет\nДрасте.\n", menu.Type ("привет"));
	}
}
