/*
 * Builds each scene's objects in code, keyed by scene name. Build clears the hold-button table.
 * For every scene but Splash it first builds the shared sound, analytics and mask objects, then
 * the scene's own objects. Small helpers create named objects under a parent at the parent's
 * position and attach click handlers. They also register press and release pairs in holds, which
 * Host reads. Level fills the shared level layout, whose Canvas child order and slot positions are
 * fixed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code, as the scene files would hold them: the names, tags, child
/// order, components, field values and button wiring that the scripts look up (shared/JOBS.md).
/// The data (prices, colours, positions, masses, timers) is plain invented data; levels share a layout.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// 19 names: index 0 is Splash, which Host.Start loads. Level n sits at index n+3, for example
	/// Level1 at 4.
	/// </summary>
	public static readonly string[] names = BuildOrder();

	/// <summary>Hold buttons: what pressing and releasing each one calls.</summary>
	public static readonly Dictionary<GameObject, UnityAction[]> holds = new Dictionary<GameObject, UnityAction[]>();

	static string[] BuildOrder()
	{
		List<string> order = new List<string> { "Splash", "Menu", "LevelScene", "Garage" };
		for (int n = 1; n <= 15; n++)
		{
			order.Add("Level" + n);
		}
		return order.ToArray();
	}

	public static void Build(string scene)
	{
		// Entries for objects from an earlier scene must not remain. Only Level adds new ones.
		holds.Clear();
		if (scene == "Splash")
		{
			Splash();
			return;
		}
		Common();
		if (scene == "Menu")
		{
			Menu();
		}
		else if (scene == "LevelScene")
		{
			LevelScene();
		}
		else if (scene == "Garage")
		{
			Garage();
		}
		else
		{
			// Any other name must be "Level" followed by a number: "Level12".Substring(5) gives
			// 12.
			Level(int.Parse(scene.Substring("Level".Length)));
		}
	}

	static GameObject Make(string name, Transform parent, params Type[] types)
	{
		GameObject go = new GameObject(name, types);
		// SetParent keeps the world position, so the next line is needed. For a parent at
		// (10,0,0), the new child would get local (-10,0,0); after the reset it sits at (10,0,0)
		// with its parent.
		go.transform.SetParent(parent);
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	static GameObject Root(string name, params Type[] types)
	{
		// The cast picks the Transform overload, because a bare null would fit both Make
		// overloads.
		return Make(name, (Transform)null, types);
	}

	static GameObject Make(string name, GameObject parent, params Type[] types)
	{
		// A null parent makes a root object.
		return Make(name, parent == null ? null : parent.transform, types);
	}

	static GameObject Inactive(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	static Text Label(string name, GameObject parent)
	{
		return Make(name, parent, typeof(Text)).GetComponent<Text>();
	}

	static Button Button(string name, GameObject parent, UnityAction click)
	{
		Button button = Make(name, parent, typeof(Button)).GetComponent<Button>();
		// A null click gives a button with no listeners, as the answer buttons in Level are.
		if (click != null)
		{
			button.onClick.AddListener(click);
		}
		return button;
	}

	/// <summary>A button whose child 0 is its label.</summary>
	static Button LabelledButton(string name, GameObject parent, UnityAction click)
	{
		Button button = Button(name, parent, click);
		// Button creates no children, so this label becomes child 0.
		Label("Label", button.gameObject);
		return button;
	}

	static void Hold(string name, GameObject parent, UnityAction down, UnityAction up)
	{
		// Keyed by the object; down sits at 0 and up at 1, the order Host.Hold reads. The object
		// carries a Button with no listeners, so Host's click on it does nothing.
		holds[Make(name, parent, typeof(Button))] = new[] { down, up };
	}

	static Image Picture(string name, GameObject parent)
	{
		return Make(name, parent, typeof(Image)).GetComponent<Image>();
	}

	static AudioClip[] Clips(float length, params string[] clipNames)
	{
		// Each name becomes its own clip, and all share one length.
		return Array.ConvertAll(clipNames, clipName => new AudioClip(clipName, length));
	}

	static GameObject Thing(string name, string tag, float z)
	{
		// A root with a Collider, the given tag, and its position at z along the track.
		GameObject go = Root(name, typeof(Collider));
		go.tag = tag;
		go.transform.position = new Vector3(0, 0, z);
		return go;
	}

	static void Splash()
	{
		GameObject splash = Root("Splash", typeof(Splash), typeof(Animator), typeof(AudioSource));
		splash.GetComponent<Splash>().Bubble = new AudioClip("Bubble", 0.2f);
		// The same clip object serves as Splash's Bubble field and as the AudioSource's clip.
		splash.GetComponent<AudioSource>().clip = splash.GetComponent<Splash>().Bubble;
	}

	static void Common()
	{
		GameObject sm = Root("SM", typeof(SoundAndMusic), typeof(SoundManager), typeof(AudioSource));
		sm.GetComponent<SoundAndMusic>().isPersistant = true;
		sm.GetComponent<SoundManager>().sounds = Clips(0.5f, "Click", "CheckPoint", "Coin", "Crash", "Lose", "Right", "Win", "Wrong", "Jump");
		// MusicManager and OtherSounds are children of SM, each with its own AudioSource and
		// clips.
		Make("MusicManager", sm, typeof(MusicManager), typeof(AudioSource)).GetComponent<MusicManager>().sounds = Clips(90, "Music1", "Music2", "Music3");
		Make("OtherSounds", sm, typeof(OtherSounds), typeof(AudioSource)).GetComponent<OtherSounds>().sounds = Clips(0.3f, "Tap");
		Root("GAv3", typeof(GoogleAnalyticsV3));
		// Mask is made inline as a root, and its Overlay child starts inactive.
		Inactive(Make("Overlay", Root("Mask", typeof(MaskController))));
	}

	static void Menu()
	{
		MenuController menu = Root("MenuController", typeof(MenuController)).GetComponent<MenuController>();
		GameObject canvas = Root("Canvas");
		// Each toggle button gets an "Off" child; the music button below does too.
		menu.soundButton = Button("SoundButton", canvas, menu.ChangeSoundSetting).gameObject;
		Make("Off", menu.soundButton);
		menu.musicButton = Button("MusicButton", canvas, menu.ChangeMusicSetting).gameObject;
		Make("Off", menu.musicButton);
		menu.cars = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			// Five menu cars, all inactive when built.
			menu.cars[i] = Inactive(Root("MenuCar" + (i + 1)));
		}
		Button("Play", canvas, () => menu.OpenScene("LevelScene"));
		Button("Garage", canvas, () => menu.OpenScene("Garage"));
	}

	static void LevelScene()
	{
		LevelSceneController levels = Root("LevelSceneController", typeof(LevelSceneController)).GetComponent<LevelSceneController>();
		GameObject canvas = Root("Canvas");
		// Level n's button becomes child n-1 of InnerPanel. Each button holds Stars, with Star1 to
		// Star3, and each star an "On" child.
		levels.innerPanel = Make("InnerPanel", canvas, typeof(RectTransform)).transform;
		for (int n = 1; n <= 15; n++)
		{
			GameObject stars = Make("Stars", Make("Level" + n, levels.innerPanel, typeof(Button)));
			for (int s = 1; s <= 3; s++)
			{
				Make("On", Make("Star" + s, stars));
			}
		}
		// The lock starts inactive.
		levels.lockImage = Inactive(Make("Lock", canvas, typeof(RectTransform))).transform;
		// Left calls Switch(true), and Right calls Switch(false).
		levels.leftButton = Button("Left", canvas, () => levels.Switch(true)).gameObject;
		Make("Highlight", levels.leftButton);
		levels.rightButton = Button("Right", canvas, () => levels.Switch(false)).gameObject;
		Make("Highlight", levels.rightButton);
		ToggleGroup group = Make("MusicTypes", canvas, typeof(ToggleGroup)).GetComponent<ToggleGroup>();
		Toggle[] toggles = new Toggle[3];
		for (int k = 0; k < 3; k++)
		{
			// A fresh copy per pass gives each closure its own index. Capturing k would hand all
			// three the final value 3.
			int musicType = k;
			toggles[k] = Make("Music" + (k + 1), group.gameObject, typeof(Toggle)).GetComponent<Toggle>();
			toggles[k].group = group;
			// Only a toggle turning on calls ChangeMusicType. Clicking Music2 turns Music1 off,
			// which passes false and is ignored, then passes true for Music2, giving
			// ChangeMusicType(1).
			toggles[k].onValueChanged.AddListener(on => { if (on) levels.ChangeMusicType(musicType); });
		}
		// None of the three is on when built.
		levels.music1 = toggles[0];
		levels.music2 = toggles[1];
		levels.music3 = toggles[2];
		Button("Back", canvas, () => levels.OpenScene("Menu"));
	}

	/// <summary>A car's body: ModifyCheck, its paint, and two groups of three part variants.</summary>
	static void Body(GameObject model, int carIndex)
	{
		// The Spoiler group is Body's child 0 and Rims its child 1, each holding variants 1 to 3
		// in order.
		GameObject body = Make("Body", model, typeof(ModifyCheck), typeof(Renderer));
		body.GetComponent<ModifyCheck>().carIndex = carIndex;
		foreach (string group in new[] { "Spoiler", "Rims" })
		{
			GameObject parts = Make(group, body);
			for (int v = 1; v <= 3; v++)
			{
				Make(group + v, parts);
			}
		}
	}

	static void Garage()
	{
		GameObject canvas = Root("Canvas");
		Make("Lock", canvas);
		GarageManager garage = Root("GarageManager", typeof(GarageManager)).GetComponent<GarageManager>();
		// One z value per car, in car order.
		garage.zValues = new float[] { 0, -10, -20, -30, -40 };
		garage.allPlatforms = Root("Platforms");
		garage.colors = new Color[15];
		for (int i = 0; i < 5; i++)
		{
			GameObject platform = Make("Platform" + (i + 1), garage.allPlatforms, typeof(TurnScript));
			// Platforms stand 10 apart on x, from 0 to 40.
			platform.transform.position = new Vector3(10 * i, 0, 0);
			platform.GetComponent<TurnScript>().speed = 30;
			Body(Make("Car" + (i + 1), platform), i);
			for (int p = 1; p <= 3; p++)
			{
				// Sets the field named by car index from 0 and part from 1: car 0, part 1 sets
				// "Car0P1".
				typeof(GarageManager).GetField("Car" + i + "P" + p).SetValue(garage, Prices(i, p));
				// Index i*3+p-1 fills 0 to 14; car 2, part 3 gives index 8 and Color(0.4, 0.9,
				// 0.6).
				garage.colors[i * 3 + p - 1] = new Color(0.2f * i, 0.3f * p, 1 - 0.2f * i);
			}
		}
		garage.playerCointText = Label("CoinText", canvas);
		garage.selectButton = LabelledButton("SelectButton", canvas, garage.SelectCar).gameObject;
		garage.BuyButton = LabelledButton("BuyButton", canvas, garage.Buy).gameObject;
		garage.propertiesButton = Button("PropertiesButton", canvas, () => garage.ChangeMode(0)).gameObject;
		garage.extraButton = Button("ExtraButton", canvas, () => garage.ChangeMode(1)).gameObject;

		garage.propertiesPanel = Make("PropertiesPanel", canvas);
		garage.upgrade1 = LabelledButton("Upgrade1", garage.propertiesPanel, () => garage.UpgradeItem(1));
		garage.upgrade2 = LabelledButton("Upgrade2", garage.propertiesPanel, () => garage.UpgradeItem(2));
		garage.upgrade3 = LabelledButton("Upgrade3", garage.propertiesPanel, () => garage.UpgradeItem(3));
		garage.speedText = Label("SpeedText", garage.propertiesPanel);
		// speedText, quicknessText and durabilityText go to SpeedText, FlipText and GripText, and
		// the bars follow the same pairing.
		garage.quicknessText = Label("FlipText", garage.propertiesPanel);
		garage.durabilityText = Label("GripText", garage.propertiesPanel);
		garage.speedImg = Picture("SpeedBar", garage.propertiesPanel);
		garage.quicknessImg = Picture("FlipBar", garage.propertiesPanel);
		garage.durabilityImg = Picture("GripBar", garage.propertiesPanel);

		// Slots 0-3 are the detail panels (option images at 0, 2, 4, their buttons at 1, 3, 5);
		// child 4 is the overview, whose images at 0, 2, 4, 6 open the slots.
		garage.extraPanel = Make("ExtraPanel", canvas);
		for (int k = 0; k < 4; k++)
		{
			// Option and Use alternate as children; Close then comes at child 6. Only slot 1's
			// options get a Swatch child.
			GameObject slot = Inactive(Make("Slot" + (k + 1), garage.extraPanel));
			for (int o = 1; o <= 3; o++)
			{
				// A copy per pass, so each Use button passes its own option, 1 to 3.
				int option = o;
				Image picture = Picture("Option" + o, slot);
				if (k == 0)
				{
					Picture("Swatch", picture.gameObject);
				}
				LabelledButton("Use" + o, slot, () => garage.InnerPanelBuyEvent(option));
			}
			Button("Close", slot, garage.CloseDetailPanel);
		}
		// Made after the four slots, so it is child 4. Look1 to Look4 fall at 0, 2, 4 and 6, with
		// the Gaps between them.
		GameObject overview = Make("Overview", garage.extraPanel);
		for (int k = 0; k < 4; k++)
		{
			// Passes slot 0 to 3 to OpenDetailPanel.
			int slot = k;
			Make("Look" + (k + 1), overview, typeof(Image), typeof(Button)).GetComponent<Button>().onClick.AddListener(() => garage.OpenDetailPanel(slot));
			if (k < 3)
			{
				Make("Gap" + (k + 1), overview);
			}
		}
		garage.leftButton = Button("LeftButton", canvas, garage.LeftButtonClick).gameObject;
		garage.rightButton = Button("RightButton", canvas, garage.RightButtonClick).gameObject;
		Button("Back", canvas, garage.Back);
		Button("Play", canvas, () => garage.OpenScene("LevelScene"));
		GarageMovement slider = Root("Slider", typeof(GarageMovement)).GetComponent<GarageMovement>();
		slider.middlePos = new Vector3(0, 0, 5);
		slider.lastPos = new Vector3(0, 0, 10);
		slider.speed = 5;
		slider.movementIndex = 2;
	}

	/// <summary>Upgrade table p (1 speed, 2 flip, 3 grip) of car i: values rising by level, then prices.</summary>
	static Price Prices(int i, int p)
	{
		// Speed tables start at 60+10i and step 15; flip and grip start at 10+2i and step 6. For
		// car 1, speed gives 70, 85, 100, 115 and prices 150, 300, 450.
		int start = p == 1 ? 60 + 10 * i : 10 + 2 * i;
		int step = p == 1 ? 15 : 6;
		int price = 100 + 50 * i;
		return new Price { value1 = start, value2 = start + step, value3 = start + 2 * step, value4 = start + 3 * step, price1 = price, price2 = 2 * price, price3 = 3 * price };
	}

	/// <summary>A car prefab, inactive until SceneManager instantiates it.</summary>
	static GameObject CarPrefab(int i)
	{
		GameObject car = Root("CarPrefab" + (i + 1), typeof(Rigidbody), typeof(ConstantForce), typeof(CarController), typeof(CarUserControl), typeof(CarAudio), typeof(AudioSource));
		// Masses run 1000 to 1400 by car index.
		car.GetComponent<Rigidbody>().mass = 1000 + 100 * i;
		car.GetComponent<CarAudio>().engineClip = new AudioClip("Engine", 2);
		// The Controller child holds the collider and GroundSensor, and Roof holds HitController.
		Make("Controller", car, typeof(Collider), typeof(GroundSensor));
		Make("Roof", car, typeof(HitController), typeof(Collider));
		Body(Make("Model", car), i);
		// Built as a root and deactivated last, so the whole tree stays inactive.
		return Inactive(car);
	}

	static void Level(int n)
	{
		SceneManager manager = Root("SceneManager", typeof(SceneManager)).GetComponent<SceneManager>();
		manager.spawnPoint = Root("SpawnPoint").transform;
		// The spawn point stands at (0,1,0).
		manager.spawnPoint.position = new Vector3(0, 1, 0);
		// Level 1 leaves its time unset.
		manager.timer = n == 1 ? 0 : 30;
		manager.coinParent = Root("Coins").transform;
		for (int k = 1; k <= 3; k++)
		{
			// Coins at z 20, 40 and 60. SetParent keeps these world positions under Coins.
			Thing("Coin" + k, "Coin", 20 * k).transform.SetParent(manager.coinParent);
		}
		manager.Cars = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			manager.Cars[i] = CarPrefab(i);
		}

		// Every Canvas child is added in a fixed order, ending with VictoryPanel and DefeatPanel.
		// A child added after them would break the order noted below.
		GameObject canvas = Root("Canvas");
		Picture("PowerBar", canvas);
		Label("TimerText", canvas);
		Label("DistanceText", canvas);
		Label("CoinText", canvas);
		// The jump timer image starts empty.
		Picture("JumpTimerImage", canvas).fillAmount = 0;
		manager.ingamePanel = Make("IngamePanel", canvas);
		// The four hold buttons go into holds, while Jump and Pause are plain clicks.
		Hold("Forward", manager.ingamePanel, manager.ForwardDown, manager.ForwardUp);
		Hold("Back", manager.ingamePanel, manager.BackDown, manager.BackUp);
		Hold("FrontFlip", manager.ingamePanel, manager.ForwardFlipDown, manager.ForwardFlipUp);
		Hold("BackFlip", manager.ingamePanel, manager.BackFlipDown, manager.BackFlipUp);
		Button("Jump", manager.ingamePanel, manager.Jump);
		Button("Pause", manager.ingamePanel, manager.Pause);
		manager.pausePanel = Make("PausePanel", canvas, typeof(Image), typeof(Animator));
		// Its Image is disabled, so Show prints the panel as hidden.
		manager.pausePanel.GetComponent<Image>().enabled = false;
		Button("Resume", manager.pausePanel, manager.Resume);
		Button("Restart", manager.pausePanel, manager.RestartLevel);
		Button("Menu", manager.pausePanel, manager.ReturnToMenu);

		GameObject questions = Make("QuestionPanel", canvas, typeof(Animator));
		// Question starts inactive with its text inside. The three answers are also inactive and
		// have no click listeners.
		Label("QuestionText", Inactive(Make("Question", questions)));
		for (int k = 1; k <= 3; k++)
		{
			Inactive(LabelledButton("Answer" + k, questions, null).gameObject);
		}

		// The victory panel is Canvas's second-last child and the defeat panel its last.
		GameObject victory = Make("VictoryPanel", canvas);
		Make("Title", victory);
		// Result holds, in order, Header, Star1 to Star3 each with an inactive "On", then the
		// Time, Flips and Reward rows, each with Name and a Value label.
		GameObject result = Make("Result", victory);
		Make("Header", result);
		for (int s = 1; s <= 3; s++)
		{
			Inactive(Make("On", Make("Star" + s, result)));
		}
		foreach (string row in new[] { "Time", "Flips", "Reward" })
		{
			GameObject line = Make(row, result);
			Make("Name", line);
			Label("Value", line);
		}
		Button("Next", victory, manager.LoadNextLevel);
		Button("WinRestart", victory, manager.RestartLevel);
		Button("WinMenu", victory, manager.ReturnToMenu);
		// Deactivated after its children are built. The children stay active themselves but are
		// not active in the hierarchy.
		Inactive(victory);
		GameObject defeat = Make("DefeatPanel", canvas);
		Label("DefeatTimeText", defeat);
		Label("DefeatFlipText", defeat);
		Button("LoseRestart", defeat, manager.RestartLevel);
		Button("LoseMenu", defeat, manager.ReturnToMenu);
		Inactive(defeat);

		GameObject camera = Root("Camera", typeof(Camera), typeof(SmoothFollow), typeof(QuestionController));
		// Camera.main finds the camera by this tag.
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(10, 5, 0);
		camera.GetComponent<QuestionController>().questionPanel = questions;

		// Track order on z: Ground 0, CheckPoint 40, Power 50, Rock 60, JumpBlock 70, winds 80, 85
		// and 90, Finish 100.
		Thing("Finish", "Finish", 100);
		Thing("Ground", "Ground", 0);
		Thing("Power", "Power", 50);
		Thing("CheckPoint", "CheckPoint", 40);
		Rocks rocks = Thing("Rock", "Untagged", 60).AddComponent<Rocks>();
		rocks.ref1 = Thing("RockTop", "Untagged", 60).transform;
		// RockTop is raised to y 4, while RockBottom keeps Rock's spot at (0,0,60).
		rocks.ref1.position = new Vector3(0, 4, 60);
		rocks.ref2 = Thing("RockBottom", "Untagged", 60).transform;
		rocks.speed = 2;
		// Built without Thing, so the block root has no tag or Collider; its JumpTrigger child has
		// the collider.
		GameObject block = Root("JumpBlock", typeof(Rigidbody), typeof(JumpBlock));
		block.transform.position = new Vector3(0, 0, 70);
		block.GetComponent<Rigidbody>().mass = 100;
		block.GetComponent<JumpBlock>().power = 5000;
		block.GetComponent<JumpBlock>().powerDown = 2;
		Make("JumpTrigger", block, typeof(JumpTrigger), typeof(Collider));
		// Three wind zones share power 4000. The second sets isPowerUp, and the third sets jump.
		Thing("Wind", "Untagged", 80).AddComponent<WindEffector>().power = 4000;
		WindEffector forward = Thing("WindForward", "Untagged", 85).AddComponent<WindEffector>();
		forward.power = 4000;
		forward.isPowerUp = true;
		WindEffector up = Thing("WindUp", "Untagged", 90).AddComponent<WindEffector>();
		up.power = 4000;
		up.jump = true;
	}
}
