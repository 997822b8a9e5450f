// The four scenes of the build, made in code: the objects, components and links that the scripts use.
using Soomla.Store.Example;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Builds the four scenes in code, one builder per scene name. The static hud field is shared
	/// state: each builder calls Cameras before making any button, because Button copies the
	/// current hud into every ButtonScript and MultiResScript or HudCameraScript also take it from
	/// there.
	/// </summary>
	public static class Scenes
	{
		/// <summary>Where the scripts slide dialogs back to, off the right of the screen.</summary>
		const float OffX = 9.445926f;

		/// <summary>The HudCamera of the scene being built; every button casts its rays from it.</summary>
		static Camera hud;

		/// <summary>
		/// Session calls this before its first Application.LoadLevel, so each scene name already
		/// has a builder when it is loaded.
		/// </summary>
		public static void Register()
		{
			EngineHost.RegisterScene("MainMenuScene", MainMenu);
			EngineHost.RegisterScene("LevelSelectionScene", LevelSelection);
			EngineHost.RegisterScene("CarSelectionScene", CarSelection);
			EngineHost.RegisterScene("CarScene", CarScene);
		}

		static void MainMenu()
		{
			// A 60 s clip at 44100 Hz is 2,646,000 samples; the same clip loops on the HudCamera
			// and on BgMusic below.
			AudioClip music = Clip("MenuMusic", 60);
			// The main camera's AudioSource here has no clip.
			Cameras(music, null, false);
			mmScript menu = Make("MainMenu", null, 0, 0, 0).AddComponent<mmScript>();
			// At x 7 these five buttons start beyond the right edge of the x -4..4 view, so they
			// are off screen until something moves them.
			menu.PlayButton = Button("PlayButton", null, 7, 1.2f, 0);
			menu.RateUsButton = Button("RateUsButton", null, 7, 0.4f, 0);
			menu.MoreAppsButton = Button("MoreAppsButton", null, 7, -0.4f, 0);
			menu.ExitButton = Button("ExitButton", null, 7, -1.2f, 0);
			menu.RemoveAdsButton = Button("RemoveAdsButton", null, 7, 2, 0);
			// y -3.18 is below the view's bottom edge at -2.4, so the music and sound buttons also
			// start off screen.
			menu.MusicButton = Button("MusicButton", null, -3.2f, -3.18f, 0, ButtonScript.ButtonType.Music);
			menu.SoundButton = Button("SoundButton", null, -2.2f, -3.18f, 0, ButtonScript.ButtonType.Sound);
			GameObject blackBg = BlackBg();
			GameObject exit = Dialog("ExitDialoge");
			ExitDialogeScript exitScript = exit.AddComponent<ExitDialogeScript>();
			// A child's coordinates are relative to its dialog, so YesButton sits at world (OffX -
			// 0.6, -0.3, -1) and moves with the dialog.
			exitScript.YesButton = Button("YesButton", exit, -0.6f, -0.3f, 0);
			exitScript.NoButton = Button("NoButton", exit, 0.6f, -0.3f, 0);
			exitScript.BlackBg = blackBg;
			menu.ExitDialogeObj = exit;
			Sound(Make("BgMusic", null, 0, 0, 0), music, true);
			// The click clip is 0.2 s, which is 8820 samples, and it does not loop.
			Sound(Make("AudioS", null, 0, 0, 0), Clip("Click", 0.2f), false);
		}

		static void LevelSelection()
		{
			Cameras(Clip("MenuMusic", 60), null, false);
			LevelSelectionScript levels = Make("LevelSelection", null, 0, 0, 0).AddComponent<LevelSelectionScript>();
			levels.LayoutTpyeObj = LevelSelectionScript.LayoutTpye.AllInOne;
			levels.HudCamera = hud;
			levels.LevelImages = new GameObject[10];
			// Ten level images sit in one row at y 1: x = -3.6 + 0.8 i runs from -3.6 for i 0 to
			// 3.6 for i 9.
			for (int i = 0; i < 10; i++)
			{
				GameObject image = Button("LevelImage" + i, null, -3.6f + 0.8f * i, 1, 0);
				// This scale replaces the 0.8 x 0.5 that Button sets.
				image.transform.localScale = new Vector3(0.7f, 0.7f, 1);
				// Each image is tagged with its own index as a string, "0" to "9".
				image.tag = i.ToString();
				levels.LevelImages[i] = image;
			}
			levels.BackNavButton = Button("BackNavButton", null, -1.5f, -1.5f, 0);
			levels.NextNavButton = Button("NextNavButton", null, 1.5f, -1.5f, 0);
			levels.HomeButton = Button("HomeButton", null, -3.4f, -1.9f, 0);
			// y 5 is above the view's top edge at 2.4, so the locked image starts off screen.
			levels.LockedImage = Picture("LockedImage", null, 0, 5, 0, "Locked").GetComponent<SpriteRenderer>();
			levels.BlackBg = BlackBg();
			levels.LockedDialoge = Dialog("LockedDialoge");
			// Because it is parented to the dialog, CloseButton lies at world (OffX, -0.8, -1).
			levels.CloseButton = Button("CloseButton", levels.LockedDialoge, 0, -0.8f, 0);
			Sound(Make("AudioS", null, 0, 0, 0), Clip("Click", 0.2f), false);
		}

		static void CarSelection()
		{
			AudioClip music = Clip("MenuMusic", 60);
			// In this scene both cameras play the menu music, and both loop.
			Cameras(music, music, true);
			CarSelectionScript cars = Make("CarSelection", null, 0, 0, 0).AddComponent<CarSelectionScript>();
			// The three value arrays are indexed by car, so car 1 has speed 150, 5 gears and steer
			// 20.
			cars.TotalCars = 3;
			cars.speedvalues = new float[] { 125, 150, 135 };
			cars.gearsvalues = new float[] { 4, 5, 4 };
			cars.steervalues = new float[] { 25, 20, 20 };
			cars.Cars = new GameObject[3];
			cars.speed = new GameObject[3];
			cars.gears = new GameObject[3];
			cars.steer = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				cars.Cars[i] = Picture("Car" + i, null, -1.5f, 0.5f, 0, "Car" + i);
				cars.speed[i] = Bar("SpeedBar" + i, 1.2f);
				cars.gears[i] = Bar("GearsBar" + i, 0.8f);
				cars.steer[i] = Bar("SteerBar" + i, 0.4f);
				// Only the selected car's picture and its three bars stay active. If
				// GameConstants.SelectedCar is outside 0..2, all twelve objects are hidden.
				bool shown = i == GameConstants.SelectedCar;
				foreach (GameObject g in new GameObject[] { cars.Cars[i], cars.speed[i], cars.gears[i], cars.steer[i] })
					g.SetActive(shown);
			}
			cars.PreviousCarButton = Button("PreviousCarButton", null, -3, -0.9f, 0);
			cars.NextCarButton = Button("NextCarButton", null, 0, -0.9f, 0);
			cars.PlayButton = Button("PlayButton", null, 2.8f, -1.8f, 0);
			cars.HomeButton = Button("HomeButton", null, -3.4f, 1.9f, 0);
			// z -1 puts the text nearer the camera than the z 0 HUD; it is hidden until used.
			cars.Loading = Text("Loading", null, 0, 0, -1, "Loading...").gameObject;
			cars.Loading.SetActive(false);
			Sound(Make("AudioS", null, 0, 0, 0), Clip("Click", 0.2f), false);
		}

		/// <summary>
		/// A stat bar at x 1.8, flattened to a fifth of its height.
		/// </summary>
		static GameObject Bar(string name, float y)
		{
			GameObject bar = Picture(name, null, 1.8f, y, 0, "Bar");
			bar.transform.localScale = new Vector3(1, 0.2f, 1);
			return bar;
		}

		static void CarScene()
		{
			AudioClip click = Clip("Click", 0.2f), music = Clip("GamePlayMusic", 60);
			GameObject mainCamera = Cameras(music, click, false);
			// This puts the main camera 5 above the y -1000 plane where the cars and levels are
			// built.
			mainCamera.transform.position = new Vector3(0, -995, -10);
			// hud was set by the Cameras call just above, so this attaches to that scene's
			// HudCamera.
			HudCameraScript hudScript = hud.gameObject.AddComponent<HudCameraScript>();
			CarCameraControlScript follow = mainCamera.AddComponent<CarCameraControlScript>();
			// Before the dialogs: a level-end Restart resets the checkpoint count in its frame, after this script's Update.
			LevelCheckPointsScript checkPoints = Make("CheckPoints", null, 0, 0, 0).AddComponent<LevelCheckPointsScript>();

			// The driving HUD, on the right half: the steering wheel is a GUI rect at the bottom left.
			GameObject controls = Make("OtherControls", null, 0, 0, 0);
			hudScript.OtherControls = controls;
			hudScript.RaceButton = Button("RaceButton", controls, 3.4f, -1.8f, 0);
			hudScript.BrakeButton = Button("BrakeButton", controls, 2.5f, -1.8f, 0);
			hudScript.HandBrakeButton = Button("HandBrakeButton", controls, 1.6f, -1.8f, 0);
			hudScript.HornButton = Button("HornButton", controls, 3.4f, -1.1f, 0);
			hudScript.PauseButton = Button("PauseButton", controls, 3.4f, 2, 0);
			hudScript.SoundButton = Button("SoundButton", controls, 2.5f, 2, 0, ButtonScript.ButtonType.Sound);
			hudScript.LightsButton = Button("LightsButton", controls, 1.6f, 2, 0, ButtonScript.ButtonType.HeadLight);
			// The wheel is a child of OtherControls, so showing or hiding that object shows or
			// hides the wheel with the other HUD controls.
			CarSteeringScript steering = Make("SteeringWheel", controls, -2.7f, -1.2f, 0).AddComponent<CarSteeringScript>();
			steering.wheelTexture = new Texture2D(1, 1) { name = "SteeringWheel" };

			GameObject timerObject = Make("Timer", null, -3, 2, 0);
			// The TextMesh and TimerScript share one object; timer.timer links the script to the
			// text it writes.
			TextMesh timerText = timerObject.AddComponent<TextMesh>();
			TimerScript timer = timerObject.AddComponent<TimerScript>();
			timer.timer = timerText;
			hudScript.TimerScriptObj = timer;
			TextMesh checkPointText = Text("CheckPointText", null, -1, 2, 0, "");
			// One BlackBg object is shared by all the dialogs of this scene.
			GameObject blackBg = BlackBg();

			// Dialogs; the buttons of each sit on their own row or side, so no two dialogs' buttons meet.
			GameObject instruction = Dialog("InstructionDialoge");
			InstructionDialogeScript instructionScript = instruction.AddComponent<InstructionDialogeScript>();
			// This is world (OffX, -1.6, -1) while the dialog is off screen.
			instructionScript.CloseButton = Button("CloseButton", instruction, 0, -1.6f, 0);
			instructionScript.InstructionText = Text("InstructionText", instruction, 0, 0.5f, 0, "");
			instructionScript.OtherControls = controls;
			instructionScript.TimerScriptObj = timer;
			instructionScript.ButtonSound = click;
			instructionScript.BlackBg = blackBg;
			hudScript.InstructionDialoge = instruction;

			GameObject pause = Dialog("PauseDialoge");
			PauseDialogeScript pauseScript = pause.AddComponent<PauseDialogeScript>();
			// Pause buttons are in a row at local y 0.8: x -1.2, 0 and 1.2.
			pauseScript.RestartButton = Button("RestartButton", pause, -1.2f, 0.8f, 0);
			pauseScript.HomeButton = Button("HomeButton", pause, 0, 0.8f, 0);
			pauseScript.ResumeButton = Button("ResumeButton", pause, 1.2f, 0.8f, 0);
			pauseScript.OtherControls = controls;
			pauseScript.TimerScriptObj = timer;
			pauseScript.ButtonSound = click;
			pauseScript.BlackBg = blackBg;
			hudScript.PauseDialoge = pause;

			GameObject level = Dialog("LevelDialoge");
			LevelDialogeScript levelScript = level.AddComponent<LevelDialogeScript>();
			// Level-end buttons are in a row at local y -0.9, with the same x spacing as the pause
			// row.
			levelScript.RestartLevelButton = Button("RestartLevelButton", level, -1.2f, -0.9f, 0);
			levelScript.HomeButton = Button("HomeButton", level, 0, -0.9f, 0);
			levelScript.NextLevelButton = Button("NextLevelButton", level, 1.2f, -0.9f, 0);
			levelScript.LevelText = Text("LevelText", level, 0, 1.2f, 0, "");
			levelScript.ScoreBar = Picture("ScoreBar", level, 0, 0.7f, 0, "ScoreBar");
			levelScript.Stars = new GameObject[5];
			for (int i = 0; i < 5; i++)
			{
				// Five stars at y 0.1, with x = -1.6 + 0.8 i: -1.6, -0.8, 0, 0.8 and 1.6.
				levelScript.Stars[i] = Picture("Star" + i, level, -1.6f + 0.8f * i, 0.1f, 0, "Star");
				// Each star gets an Animation holding an empty clip registered as "StarAnim".
				levelScript.Stars[i].AddComponent<Animation>().AddClip(new AnimationClip(), "StarAnim");
			}
			levelScript.OtherControls = controls;
			levelScript.ButtonSound = click;
			levelScript.TimerScriptObj = timer;
			levelScript.BlackBg = blackBg;
			hudScript.LevelDialoge = level;

			GameObject rateUs = Dialog("RateUsDialoge");
			RateUsDialogeScript rateUsScript = rateUs.AddComponent<RateUsDialogeScript>();
			rateUsScript.RateNowButton = Button("RateNowButton", rateUs, -1, -1.6f, 0);
			rateUsScript.RateLaterButton = Button("RateLaterButton", rateUs, 1, -1.6f, 0);
			// The rate-us dialog gets references to both the pause and the level dialogs.
			rateUsScript.PauseDialog = pause;
			rateUsScript.LevelDialoge = level;
			rateUsScript.OtherControls = controls;
			rateUsScript.ButtonSound = click;
			rateUsScript.BlackBg = blackBg;
			hudScript.RateUsDialoge = rateUs;

			GameObject gameOver = Dialog("GameOverDialoge");
			GameOverScript gameOverScript = gameOver.AddComponent<GameOverScript>();
			gameOverScript.RestartButton = Button("RestartButton", gameOver, -1.2f, 1.4f, 0);
			gameOverScript.HomeButton = Button("HomeButton", gameOver, 0, 1.4f, 0);
			gameOverScript.CloseButton = Button("CloseButton", gameOver, 1.2f, 1.4f, 0);
			// The high score here is a GUIText, unlike the TextMesh texts elsewhere in this scene.
			gameOverScript.HighScoreText = Make("HighScoreText", gameOver, 0, 0.5f, 0).AddComponent<GUIText>();
			gameOverScript.OtherControls = controls;
			hudScript.GameOverDialoge = gameOver;

			GameObject exit = Dialog("ExitDialoge");
			ExitDialogeScript exitScript = exit.AddComponent<ExitDialogeScript>();
			// The exit buttons sit far to the sides at local x ±2.6 on y 0.
			exitScript.YesButton = Button("YesButton", exit, -2.6f, 0, 0);
			exitScript.NoButton = Button("NoButton", exit, 2.6f, 0, 0);
			exitScript.BlackBg = blackBg;
			hudScript.ExitDialoge = exit;

			GameObject notification = Dialog("NotificationDialoge");
			NotificationDialogeScript notificationScript = notification.AddComponent<NotificationDialogeScript>();
			// The notification dialog has no buttons; the checkpoint script below is its only
			// link.
			notificationScript.NotificationText = Text("NotificationText", notification, 0, 0, 0, "");

			hudScript.BgMusicGamePlay = Make("BgMusicGamePlay", null, 0, 0, 0);
			// The gameplay music loops here as well as on the HudCamera, where Cameras put it.
			Sound(hudScript.BgMusicGamePlay, music, true);
			// The horn clip is 1 s long, which is 44100 samples.
			hudScript.HornSound = Clip("Horn", 1);
			hudScript.ButtonSound = click;

			checkPoints.NotificationDialoge = notification;
			checkPoints.CheckPointText = checkPointText;
			// An empty array, not null.
			checkPoints.UIElements = new GameObject[0];
			checkPoints.ChkPointAchieveSound = Clip("CheckPointAchieved", 1);

			// The 3D world lies far below the HUD, out of the buttons' rays.
			Material idle = Paint("IdleLight"), brake = Paint("BrakeLight");
			string[] wheelNames = { "WheelFL", "WheelFR", "WheelRL", "WheelRR" };
			// Indexed as wheels[k][c], wheel position first and car second, so wheels[2] holds the
			// rear-left wheel of every car.
			WheelAndroidScript[][] wheels = { new WheelAndroidScript[3], new WheelAndroidScript[3], new WheelAndroidScript[3], new WheelAndroidScript[3] };
			Transform[] carRoots = new Transform[3];
			GameObject[] headLights = new GameObject[3];
			ArrowScript[] arrows = new ArrowScript[3];
			CarControlScript[] carScripts = new CarControlScript[3];
			for (int c = 0; c < 3; c++)
			{
				// Cars are 20 apart on x (0, 20, 40), all at y -1000 and z -500. Each is tagged
				// Player and has a Rigidbody.
				GameObject car = Make("Car" + c, null, 20 * c, -1000, -500);
				car.tag = "Player";
				car.AddComponent<Rigidbody>();
				carScripts[c] = car.AddComponent<CarControlScript>();
				GameObject body = Make("Body", car, 0, 0, 0);
				body.transform.localScale = new Vector3(2, 1.5f, 4);
				body.AddComponent<BoxCollider>();
				for (int k = 0; k < 4; k++)
				{
					// For k 0..3 (FL, FR, RL, RR): even k gives x -1 and odd k gives x 1; k below
					// 2 gives the front z of 1.5. So RR is at (1, -0.5, -1.5).
					GameObject wheel = Make(wheelNames[k], car, k % 2 == 0 ? -1 : 1, -0.5f, k < 2 ? 1.5f : -1.5f);
					wheel.AddComponent<WheelCollider>();
					WheelAndroidScript wheelScript = wheel.AddComponent<WheelAndroidScript>();
					// The front two wheels steer; the rear two drive and take the hand brake.
					wheelScript.typeOfWheel = k < 2 ? WheelAndroidScript.wheelTypes.Steer : WheelAndroidScript.wheelTypes.Motor;
					wheelScript.handBreakable = k >= 2;
					wheelScript.CarSteeringScriptObj = steering;
					wheelScript.wheelTransform = Make("Mesh", wheel, 0, 0, 0).transform;
					wheels[k][c] = wheelScript;
				}
				GameObject backLight = Make("BackLight", car, 0, 0, -2);
				// The back light starts with the idle material; the car script gets both materials
				// to switch between.
				backLight.AddComponent<Renderer>().material = idle;
				carScripts[c].backLightObject = backLight;
				carScripts[c].idleLightMaterial = idle;
				carScripts[c].brakeLightMaterial = brake;
				headLights[c] = Make("HeadLight", car, 0, 0, 2);
				// The arrow sits 2 above the car's root.
				arrows[c] = Make("Arrow", car, 0, 2, 0).AddComponent<ArrowScript>();
				carRoots[c] = car.transform;
			}
			int selected = GameConstants.SelectedCar;
			hudScript.WheelAndroidScriptObj1 = wheels[0];
			hudScript.WheelAndroidScriptObj2 = wheels[1];
			hudScript.WheelAndroidScriptObj3 = wheels[2];
			hudScript.WheelAndroidScriptObj4 = wheels[3];
			// SelectedCar is read once, at build time: the HUD gets the selected car's rear-left
			// wheel and control script, while the four arrays hold the wheels of all three cars.
			hudScript.WheelAndroidScriptObj = wheels[2][selected];
			hudScript.CarControlScriptObj = carScripts[selected];
			hudScript.HeadLights = headLights;
			checkPoints.ArrowScriptObj = arrows;
			follow.car = carRoots;

			// Level n starts at CarPosition n; its checkpoints lie 100 apart straight ahead.
			int[] checkPointCounts = { 1, 1, 2, 2, 3, 3, 3, 4, 4, 5 };
			// Ten start points. Level n is built at (1000 n, -1000, 0), for example (3000, -1000,
			// 0) for n 3.
			follow.carPositions = new Transform[10];
			for (int n = 0; n < 10; n++)
			{
				follow.carPositions[n] = Make("CarPosition" + n, null, 1000 * n, -1000, 0).transform;
				GameObject levelRoot = Make("Level" + n, null, 1000 * n, -1000, 0);
				// Level 9 has five checkpoints, at local z 100 to 500 under its level root.
				for (int k = 1; k <= checkPointCounts[n]; k++)
				{
					GameObject checkPoint = Make("CheckPoint" + k, levelRoot, 0, 0, 100 * k);
					checkPoint.transform.localScale = new Vector3(10, 10, 2);
					checkPoint.AddComponent<DestroyCheckPointScript>();
					// Each checkpoint is a 10 x 10 x 2 trigger box with a Barrier child, whose
					// Animation holds an empty "BarrierAnim" clip.
					checkPoint.AddComponent<BoxCollider>().isTrigger = true;
					Make("Barrier", checkPoint, 0, 0, 0).AddComponent<Animation>().AddClip(new AnimationClip(), "BarrierAnim");
				}
			}

			// z 1 puts the background behind the z 0 HUD, as seen from the cameras at z -10.
			Picture("Background", null, 0, 0, 1, "Background").AddComponent<MultiResScript>().HudCamera = hud;
		}

		/// <summary>HudCamera first (GameConstants reads it on first use), then Main Camera; both see x -4..4, y -2.4..2.4.</summary>
		static GameObject Cameras(AudioClip hudMusic, AudioClip mainClip, bool mainLoops)
		{
			GameObject hudObject = Make("HudCamera", null, 0, 0, -10);
			// Sets the shared hud that every later Button and MultiResScript in the builder picks
			// up.
			hud = hudObject.AddComponent<Camera>();
			// An orthographic size of 2.4 is the half-height, which gives y from -2.4 to 2.4.
			hud.orthographicSize = 2.4f;
			Sound(hudObject, hudMusic, true);
			GameObject main = Make("Main Camera", null, 0, 0, -10);
			// The MainCamera tag is what Unity's Camera.main looks up.
			main.tag = "MainCamera";
			main.AddComponent<Camera>().orthographicSize = 2.4f;
			// mainClip may be null, as in MainMenu and LevelSelection.
			Sound(main, mainClip, mainLoops);
			return main;
		}

		static GameObject Make(string name, GameObject parent, float x, float y, float z)
		{
			GameObject g = new GameObject(name);
			// The parent is set before localPosition, so x, y and z are relative to the parent;
			// with no parent they are world coordinates.
			if (parent != null)
				g.transform.parent = parent.transform;
			g.transform.localPosition = new Vector3(x, y, z);
			return g;
		}

		/// <summary>A sprite button: pressed by a ray from HudCamera into its collider box.</summary>
		static GameObject Button(string name, GameObject parent, float x, float y, float z, ButtonScript.ButtonType type = ButtonScript.ButtonType.Normal)
		{
			GameObject g = Make(name, parent, x, y, z);
			g.transform.localScale = new Vector3(0.8f, 0.5f, 1);
			ButtonScript button = g.AddComponent<ButtonScript>();
			button.isEnabled = true;
			button.hudCamera = hud;
			// Sprite names are made from the object name, for example "PlayButtonNormal" and
			// "PlayButtonPressed".
			button.NormalState = Art(name + "Normal");
			button.PressedState = Art(name + "Pressed");
			button.ButtonTypeObj = type;
			// The renderer starts on the normal sprite.
			g.AddComponent<SpriteRenderer>().sprite = button.NormalState;
			g.AddComponent<BoxCollider>();
			return g;
		}

		/// <summary>A dialog: inactive and off screen, nearer the camera than the HUD.</summary>
		static GameObject Dialog(string name)
		{
			// The dialog's sprite has the same name as the object. Deactivating the dialog also
			// hides all the children added to it later.
			GameObject g = Picture(name, null, OffX, 0, -1, name);
			g.SetActive(false);
			return g;
		}

		static GameObject BlackBg()
		{
			// Centred and inactive; each builder that needs one makes its own.
			GameObject g = Picture("BlackBg", null, 0, 0, 0, "BlackBg");
			g.SetActive(false);
			return g;
		}

		static GameObject Picture(string name, GameObject parent, float x, float y, float z, string sprite)
		{
			GameObject g = Make(name, parent, x, y, z);
			g.AddComponent<SpriteRenderer>().sprite = Art(sprite);
			return g;
		}

		static TextMesh Text(string name, GameObject parent, float x, float y, float z, string text)
		{
			TextMesh mesh = Make(name, parent, x, y, z).AddComponent<TextMesh>();
			mesh.text = text;
			return mesh;
		}

		static Sprite Art(string name)
		{
			// A blank 1x1 texture with the pivot at its bottom-left corner; only the name tells
			// sprites apart, and the show command prints it.
			Sprite sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
			sprite.name = name;
			return sprite;
		}

		static Material Paint(string name)
		{
			// A Diffuse-shader material known only by its name, which the show command reports.
			return new Material(Shader.Find("Diffuse")) { name = name };
		}

		static AudioClip Clip(string name, float seconds)
		{
			// The sample count is seconds × 44100, truncated: 0.2 s gives 8820. The clip is mono,
			// 44.1 kHz and not streamed.
			return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
		}

		static AudioSource Sound(GameObject g, AudioClip clip, bool loop)
		{
			// Adds the source without calling Play; the clip may be null.
			AudioSource source = g.AddComponent<AudioSource>();
			source.clip = clip;
			source.loop = loop;
			return source;
		}
	}
}
