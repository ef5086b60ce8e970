/*
 * Runs the main menu as a text console. Each frame it keeps the input field focused and hides the
 * cursor. When Return is pressed, it lowercases the typed line, echoes it to the Consos log and
 * tests it against a chain of independent checks, so one line can trigger several replies. The
 * start and exit commands only raise a flag, and a one-second countdown in later frames then loads
 * scene 1 or quits. Commands containing 'настроить' switch into a rebinding or volume mode that
 * spans further frames and entered lines, and the settings it makes are kept in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.IO;

public class ConsosScript : MonoBehaviour {

	public InputField InpF;
	public Text Consos;
	public string waythings;
	/// <summary>
	/// One-second delay shared by the start and exit countdowns, so the final log message stays on
	/// screen for a second before the scene loads or the application quits.
	/// </summary>
	float timer = 1f;
	[SerializeField]
	float timer2 = 0.1f;
	string word;
	bool starting = false;
	bool exiting = false;
	/// <summary>
	/// Key captured during rebinding. KeyCode.None means nothing has been pressed yet.
	/// </summary>
	[SerializeField]KeyCode SomeKeyCode;
	/// <summary>
	/// Set in changing mode by a 'настроить звуки' or 'настроить музыку' line. The next entered
	/// line is then read as a volume command, and the flag is cleared whatever that line says.
	/// </summary>
	bool sounds = false;
	bool music = false;
	/// <summary>
	/// True from an entered 'настроить' command until the rebinding or volume choice is resolved.
	/// While it is true, Return presses are not handled as commands.
	/// </summary>
	bool changing = false;
	void Start () {
		InpF.text = string.Empty;
		Consos.text = string.Empty;
	}
	 
	// Update is called once per frame
	void Update () {
			
		// Called every frame so the field regains focus after Return submits a line and typing
		// continues without a click.
		InpF.ActivateInputField ();

		Cursor.visible = false;
		if (starting) {

			if(timer>0){
				timer -= Time.deltaTime;
			}
			else
			{
				Consos.text +="Запуск...\n";
				SceneManager.LoadScene (1);
			}
		}

		if (exiting) {
			
			if(timer>0){
				timer -= Time.deltaTime;
			}
			else
			{
				Application.Quit ();
			}
		}
		// Runs from the frame after 'настроить' was entered, while word still holds that line.
		// 'вверх' is tested first, then 'вниз', 'звук' and 'музыку'. Anything else prints an error
		// and leaves changing mode.
		if (changing) {
			if (word.Contains ("вверх")) {

				if (timer2 > 0) {
					Consos.text = "Нажмите на клавишу, которая будет отвечать за поворот луча фонарика вверх\n";
					timer2 -= Time.deltaTime;
					SomeKeyCode = KeyCode.None;
				} else {

					// Scans every KeyCode for a press this frame. If several are pressed, the last
					// one in enum order wins.
					foreach(KeyCode kcode in Enum.GetValues(typeof(KeyCode)))
					{
						if (Input.GetKeyDown(kcode)){
							SomeKeyCode = kcode;
						}
					}
					if (SomeKeyCode != KeyCode.None) {
						// Movement, action, Escape, Return, Space, F, the arrow keys and the key
						// already bound to the other flashlight direction are refused as bindings.
						if (SomeKeyCode == KeyCode.W || SomeKeyCode == KeyCode.Escape || SomeKeyCode == KeyCode.S || SomeKeyCode == KeyCode.A || SomeKeyCode == KeyCode.D  || SomeKeyCode == KeyCode.DownArrow || SomeKeyCode == KeyCode.LeftArrow || SomeKeyCode == KeyCode.RightArrow || SomeKeyCode == KeyCode.UpArrow || SomeKeyCode == KeyCode.F || SomeKeyCode == KeyCode.Return || SomeKeyCode == KeyCode.Space || SomeKeyCode == KeyCode.E || (int)SomeKeyCode == PlayerPrefs.GetInt ("FonarKeyDown")) {
							Consos.text +="Клавиша занята.\n";
							InpF.text = string.Empty;
							timer2 = 0.1f;
							changing = false;
						} else {
							// Stored as the enum's integer value, which the how-to-play text casts
							// back to KeyCode for display.
							PlayerPrefs.SetInt ("FonarKeyUp", (int)SomeKeyCode);

							Consos.text +="Клавиша настроена.\n";
							InpF.text = string.Empty;
							timer2 = 0.1f;
							changing = false;
						}
					}
				}
			} else if (word.Contains ("вниз")) {
				if (timer2 > 0) {
					Consos.text = "Нажмите на клавишу, которая будет отвечать за поворот луча фонарика вниз\n";
					timer2 -= Time.deltaTime;
					SomeKeyCode = KeyCode.None;
				} else {
					
					foreach(KeyCode kcode in Enum.GetValues(typeof(KeyCode)))
					{
						if (Input.GetKeyDown(kcode)){
							SomeKeyCode = kcode;
						}
					}
					if (SomeKeyCode != KeyCode.None) {
						// PlayerPrefs.GetInt returns 0 for a missing key, and 0 equals
						// KeyCode.None. So when no opposite binding is saved, only the fixed list
						// can refuse a key.
						if (SomeKeyCode == KeyCode.W || SomeKeyCode == KeyCode.Escape || SomeKeyCode == KeyCode.S || SomeKeyCode == KeyCode.A || SomeKeyCode == KeyCode.D || SomeKeyCode == KeyCode.DownArrow || SomeKeyCode == KeyCode.LeftArrow || SomeKeyCode == KeyCode.RightArrow || SomeKeyCode == KeyCode.UpArrow || SomeKeyCode == KeyCode.F || SomeKeyCode == KeyCode.Return || SomeKeyCode == KeyCode.Space || SomeKeyCode == KeyCode.E || (int)SomeKeyCode == PlayerPrefs.GetInt ("FonarKeyUp")) {
							Consos.text +="Клавиша занята.\n";
							InpF.text = string.Empty;
							timer2 = 0.1f;
							changing = false;
						} else {
							PlayerPrefs.SetInt ("FonarKeyDown", (int)SomeKeyCode);
							Consos.text +="Клавиша настроена.\n";
							InpF.text = string.Empty;
							timer2 = 0.1f;
							changing = false;
						}
					}
				}
			} else if (word.Contains ("звук")) {
				// Only raises the flag. The prompt with the current volume was already printed
				// when this same line was first handled, and the value itself comes with the next
				// entered line.
				sounds = true;
				changing = false;
			} else if (word.Contains ("музыку")) {
				music = true;
				changing = false;
			} else {
				Consos.text +="Я хз, что ты там написал, попробуй еще раз";
				changing = false;
			}
		}
		// A submitted line is handled only on a Return press in a frame where no rebinding or
		// volume choice is pending.
		if (InpF.text != null && Input.GetKeyDown (KeyCode.Return) && !changing) {
			// Clears the log once its preferred height passes 220, before the new line is echoed.
			if (Consos.preferredHeight > 220) {
				Consos.text = string.Empty;
			}
			// Lowercased once here, so every test below uses lowercase literals. Tests with ==
			// need the whole line to match, while Contains matches anywhere in it.
			word = InpF.text.ToLower();
			Consos.text += "- " + word + "\n";
			InpF.text = string.Empty;
			// The help and settings pages clear the log and re-echo the command before printing,
			// so they replace earlier output instead of appending to it.
			if (word == "help" || word == "помогите" || word == "помощь" || word == "помоги") {

				Consos.text = string.Empty;
				Consos.text += "- " + word + "\n";
				Consos.text += "Добро пожаловать в главное меню игры.\n";
				Consos.text += "начать или start -- начать игру,\n";
				Consos.text += "внимание! сохраненные данные будут утеряны.\n";
				Consos.text += "продолжить или continue -- продолжить игру с нужного уровня,\n";
				Consos.text += "настройка или settings -- вызвать настройки,\n";
				Consos.text += "управление или how to play -- показать управление игры,\n";
				Consos.text += "выход или exit -- покинуть игру,\n";
			}
			if (word == "настройка" || word == "настройки" || word == "settings") {
				
				Consos.text = string.Empty;
				Consos.text += "- " + word + "\n";
				Consos.text += "Добро пожаловать в настройки игры.\n";
				Consos.text += "настроить вверх -- настроить клавишу, отвечающую за поворот луча фонарика вверх\n";
				Consos.text += "настроить вниз -- настроить клавишу, отвечающую за поворот луча фонарика вниз\n";
				Consos.text += "настроить звуки -- настроить громкость игровых звуков\n";
				Consos.text += "настроить музыку -- настроить громкость игровой музыки\n";
				Consos.text += "выключить/включить пикание - выключить/включить назойливое пикание во время разговора";
			}
			// Matches 'настроить звуки' as well as any other line containing 'звук'. For that
			// command this prints the prompt, while the 'настроить' check further down enters
			// changing mode, which then raises the sounds flag.
			if (word.Contains ("звук")) {
				Consos.text = string.Empty;
				Consos.text += "- " + word + "\n";
				if (PlayerPrefs.HasKey ("SoundVolume")) {
					Consos.text += "Громкость звуков на данный момент = " + PlayerPrefs.GetFloat ("SoundVolume") * 100 + "\n";
				}
				Consos.text += "громкость = [число] -- установить громкость на [число] (100 - максимум)\n";
			}

			if (word.Contains ("музыку")) {
				Consos.text = string.Empty;
				Consos.text += "- " + word + "\n";
				if (PlayerPrefs.HasKey ("MusicVolume")) {
					Consos.text += "Громкость музыки на данный момент = " + PlayerPrefs.GetFloat ("MusicVolume") * 100 + "\n";
				}
				Consos.text += "громкость = [число] -- установить громкость на [число] (100 - максимум)\n";
			}

			// Consumes the line entered after 'настроить звуки'. A line without 'громкость = '
			// cancels the operation.
			if (sounds) {
				if (word.Contains ("громкость = ")) {
					// -1 marks an invalid value. The required 'громкость = ' text is twelve
					// characters long, so reading back four positions from the end stays inside
					// the string.
					int volume = -1;
					// Reads up to three trailing digits right to left: "громкость = 75" gives
					// 7*10+5 = 75, stored as 0.75. A non-digit at the end, a fourth digit, and 101
					// to 999 are rejected.
					if (Char.IsDigit (word [word.Length - 1])) {
						volume = word [word.Length - 1] - '0';
						if (Char.IsDigit (word [word.Length - 2])) {
							volume += (word [word.Length - 2] - '0') * 10;
							if (Char.IsDigit (word [word.Length - 3])) {
								volume += (word [word.Length - 3] - '0') * 100;
								if (Char.IsDigit (word [word.Length - 4])) {
									volume = -1;
								}
							}

						}
					}
					// Accepts 0 to 100 and stores it as a fraction, so 40 becomes 0.4. A -1 left
					// by a missing or overlong number gives the error message.
					if (volume <= 100 && volume >= 0) {
						PlayerPrefs.SetFloat ("SoundVolume", (float)volume / 100);
						Consos.text +="Звуки настроены.\n";
					} else {
						Consos.text +="Произошла ошибка, повторите попытку снова.\n";
					}
					sounds = false;
				} else {
					Consos.text +="Отмена операции настройки звука...";
					sounds = false;
				}
			}
			// Same parsing and range as the sound branch, but the result is written to
			// MusicVolume.
			if (music) {
				if (word.Contains ("громкость = ")) {
					int volume = -1;
					if (Char.IsDigit (word [word.Length - 1])) {
						volume = word [word.Length - 1] - '0';
						if (Char.IsDigit (word [word.Length - 2])) {
							volume += (word [word.Length - 2] - '0') * 10;
							if (Char.IsDigit (word [word.Length - 3])) {
								volume += (word [word.Length - 3] - '0') * 100;
								if (Char.IsDigit (word [word.Length - 4])) {
									volume = -1;
								}
							}

						}
					}
					if (volume <= 100 && volume >= 0) {
						PlayerPrefs.SetFloat ("MusicVolume", (float)volume / 100);
						Consos.text +="Музыка настроена.\n";
					} else {
						Consos.text +="Произошла ошибка, повторите попытку снова.\n";
					}
					music = false;
				} else {
					Consos.text +="Отмена операции настройки музыки...";
					music = false;
				}
			}

			if (word.Contains ("пикание")) {
				Consos.text = string.Empty;
				Consos.text += "- " + word + "\n";
				// 'выкл' is tested before 'вкл', so a line containing both turns the effect off.
				// The state is stored as 0 or 1 under pik.
				if (word.Contains ("выкл")) {
					PlayerPrefs.SetInt ("pik",0);
					Consos.text +="Пикание выключено";
				} else if (word.Contains ("вкл")) {
					PlayerPrefs.SetInt ("pik",1);
					Consos.text +="Пикание включено";
				} else {
					Consos.text +="Введите желаемое состояние для данного звукового эффекта";
				}
			}


			// && binds tighter than ||, so this greeting needs both 'добрый' and 'день' in the
			// same line.
			if (word == "привет" || word == "драсте" || word == "дратути" || word == "ку" || word == "прив" || word.Contains ("добрый") && word.Contains ("день")) {
				Consos.text +="Драсте.\n";
			}
			if (word.Contains ("чо") || word.Contains ("че") || word.Contains ("чё") || word.Contains ("что") || word.Contains ("чего")) {
				// Needs both a question word from the line above and a form of 'делаешь'.
				if (word.Contains ("делаешь") || word.Contains ("делаш")) {
					Consos.text +="Да так. Отвечаю на глупые вопросы.\n";
				}
			}
			if (word.Contains ("управление") || word.Contains ("как играть") || word.Contains ("how to play")) {
				Consos.text = string.Empty;
				Consos.text += "- " + word + "\n";
				Consos.text += "Клавиши WASD -- передвижение,\n";
				Consos.text += "Клавиша Е -- действие (если предмет подсвечивается, нажимайте Е, чтобы взаимодействовать с ним),\n";
				// The saved bindings are shown only when both keys have been set. Otherwise fixed
				// default text is printed.
				if (PlayerPrefs.HasKey ("FonarKeyUp") && PlayerPrefs.HasKey ("FonarKeyDown")) {
					Consos.text +="Клавиши " + (KeyCode)PlayerPrefs.GetInt ("FonarKeyUp") + " и " + (KeyCode)PlayerPrefs.GetInt ("FonarKeyDown") + " отвечают за поворот луча фонарика \n";
				} else {
					Consos.text +="Клавиши [ и ] отвечают за поворот луча фонарика";
				}
			}

			// Unlike start, this loads scene 1 at once, with no countdown and without touching
			// saved data.
			if (word.Contains ("продолжить") || word.Contains ("continue")) {
				Consos.text +="Инициализация...\n";
				SceneManager.LoadScene (1);
			}
			// Changing mode takes effect next frame, because the changing block above has already
			// run this frame.
			if (word.Contains ("настроить")) {
				changing = true;
			}

			if (word == "как дела?" || word == "как делишки?" || word == "как жизнь?") {
				Consos.text +="Норм.\n";
			}
			if (word.Contains ("42") || word.Contains ("сорок два")) {
				Consos.text +="42! С:\n";
			}
			if (word.Contains ("где") && word.Contains ("пони") || word.Contains ("где") && word.Contains ("поняхи")) {
				Consos.text +="Имей терпение, человек!\n";
			}
			if (word == "плохая идея") {
				Consos.text +="Твоё рождение было плохой идеей. Человек.\n";
			}
			if (word.Contains ("сложно") || word.Contains ("сложна") || word.Contains ("трудно") || word.Contains ("тяжко")) {
				Consos.text +="Кому же тут легко. такова жизнь, человек. привыкай.\n";
			}
			if (word.Contains ("точно?") || word.Contains ("серьёзно?")) {
				Consos.text +="Я не был запрогроммирован выражать степень уверенности.\n";
			}
			if (word.Contains ("жаль")) {
				Consos.text +="сожалею об этом. точнее, сожалел бы, если бы умел.\n";
			}
			if (word.Contains ("любимая") && word.Contains ("пони")) {
				Consos.text +="Моя программа не расчитана на отбор какой-либо определенной переменной по данному условию. Сорян\n";
			}
			if (word.Contains ("вау") || word.Contains ("круто") || word.Contains ("норм") || word.Contains ("хорошо") || word.Contains ("нраица") || word.Contains ("нравится") || word.Contains ("замечательно")) {
				Consos.text +="с:\n";
			}
			if (word.Contains ("пипец") || word.Contains ("тварь") || word.Contains ("тупица") || word.Contains ("урод") || word.Contains ("пизд") || word.Contains ("сука") || word.Contains ("еба") || word.Contains ("хуй") || word.Contains ("хер") || word.Contains ("жопа")) {
				Consos.text +="Не выражаться!\n";
			}
		
		if (word == "start" || word == "begin" || word == "запускай" || word == "начать" || word == "начало" || word == "стартуем" || word == "старт" || word == "инициализация" || word == "запуск" || word == "начинай") {
				Consos.text +="Инициализация...\n";
				Consos.text +="Стирание данных...\n";
				FileInfo file = new FileInfo (waythings);
				// DeleteAll also erases saved key bindings, volumes and pik before LevelsSave is
				// set back to 0.
				PlayerPrefs.DeleteAll ();
				PlayerPrefs.SetInt ("LevelsSave", 0);
				Consos.text +="Создание новой точки сохранения...\n";
				// Deleting and then creating leaves an empty file at waythings. Close releases the
				// stream that Create returns.
				file.Delete();
				file.Create().Close();
				// Loading waits for the timer countdown at the top of Update.
				starting = true;
			}
			if (word == "твайлайт спаркл") {
				Consos.text +="Заметка №6: Первое условие бессмертия - смерть.\n";
			}
			if (word == "рэйнбоу дэш") {
				Consos.text +="Заметка №1: Верный долгу рискнет всем.\n";
			}
			if (word == "флаттершай") {
				Consos.text +="Заметка №3: Тонущий корабль покинуть просто. Сложнее заставить его плыть вновь.\n";
			}
			if (word == "эпплджек") {
				Consos.text +="Заметка №5: Все живут. Но далеко не каждый действительно умирает.\n";
			}
			if (word == "пинки пай") {
				Consos.text +="Заметка №4: Смех - маска, умело скрывающая любую боль.\n";
			}
			if (word == "рарити" || word == "рэрити") {
				Consos.text +="Заметка №2: Одной из самых важных частей любого создания является чувство собственного достоинства.\n";
			}
		

			if (word.Contains ("молч")) {
				Consos.text +="Сожалею, моя программа недостаточно совершенна для ведения беседы с человекоподобным существом. Ожидаю команды старта.\n";
			}
			// Like start, this only sets a flag, and Application.Quit runs after the one-second
			// countdown.
			if (word == "exit" || word == "quit" || word == "выход" || word == "выйди" || word == "конец" || word == "кончало" || word == "закройся" || word == "вырубайся" || word == "выключись") {
				Consos.text +="Закрытие...\n";
				exiting = true;
			}
		}
	}

}
