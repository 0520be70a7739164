/*
 * Tests the menu scenes. Each test starts a game through StartGame, then changes GameData fields
 * to set up its case. It then loads or registers the scene, building its objects inline as the
 * scene holds them. Input goes through Engine.Click, Engine.Send, Tap or held Input, and time goes
 * through Engine.Step and Engine.Run. Assertions read sprite names, label text, active state,
 * GameData fields and the loaded scene name. Scenes that a test only navigates to are registered
 * with empty builds, so the navigation has a named target.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The menu screens: options, chapter and level select, loadout, boosts, diary, cutscenes, main menu.
public class MenusTests : Host
{
	/// <summary>
	/// Creates an object, under parent or at the root, adds T to it and returns that component; its
	/// gameObject gives the object back.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null) where T : Component, new() { return Child(parent, name).AddComponent<T>(); }

	static GameObject Find(string name) { return GameObject.Find(name); }

	// A tap (Fire1) or the back key, held for one frame.
	static void Tap(bool back = false)
	{
		// The input is held for exactly one Step and then both held sets are cleared, so the next
		// frame sees nothing pressed.
		if (back) Input.heldKeys.Add(KeyCode.Escape); else Input.heldButtons.Add("Fire1");
		Engine.Step();
		Input.heldKeys.Clear();
		Input.heldButtons.Clear();
	}

	[Fact]
	public void OptionsShowTheStoredValuesTogglesThemOnClickAndEscapeGoesBack()
	{
		GameData data = StartGame();
		// With music and sound off, control type 1 and sensitivity 3, the options screen opens
		// showing "Tap" and "3".
		data.musicIsOn = false;
		data.soundIsOn = false;
		data.controlType = 1;
		data.sensitivity = 3f;
		UICheckbox[] checks = null;
		// The main menu's empty build is the target of the final back key.
		Engine.AddScene("RBRMainMenu", 1, () => { });
		Engine.AddScene("RBROptions", 5, () =>
		{
			new GameObject("options").AddComponent<OptionUIController>();
			ButtonOptionsMusic music = Add<ButtonOptionsMusic>("music");
			music.sprite = Sprite("music sprite", music.gameObject);
			music.gameObject.AddComponent<MOUIButtonScale>();
			Add<ButtonOptionsSound>("sound").sprite = Sprite("sound sprite");
			ButtonOptionsControl control = Add<ButtonOptionsControl>("control");
			ButtonOptionsCamera cam = Add<ButtonOptionsCamera>("camera");
			control.buttonSprite = Sprite("control sprite"); control.label = Label("control label");
			cam.buttonSprite = Sprite("camera sprite"); cam.label = Label("camera label");
			GameObject value = Label("sensitivity");
			Add<ButtonOptionsSensitivityUp>("up").label = value;
			Add<ButtonOptionsSensitivityDown>("down").label = value;
			// The alternate control checkboxes, a radio group wired to ControlTypeController.
			ControlTypeController types = Add<ControlTypeController>("control types");
			GameObject group = new GameObject("group");
			// Four checkboxes are made. The first three sit under the radio group, and the fourth
			// is at the root as a separate toggle.
			checks = Enumerable.Range(0, 4).Select(i => Add<UICheckbox>("check" + i, i < 3 ? group : null)).ToArray();
			for (int i = 0; i < 4; i++)
			{
				checks[i].eventReceiver = types.gameObject;
				// Each checkbox is given a handler name to send to the control types object:
				// check0 gets "OnControl1", check1 "OnControl2", check2 "OnControl3" and check3
				// "OnReverse".
				checks[i].functionName = i < 3 ? "OnControl" + (i + 1) : "OnReverse";
			}
			checks[0].radioButtonRoot = checks[1].radioButtonRoot = checks[2].radioButtonRoot = group.transform;
			types.controlTypes = checks.Take(3).Select(c => c.gameObject).ToArray();
		});

		// The credits' back key returns to the options.
		Load("RBRCredits", 6, () => new GameObject("credits").AddComponent<CreditsUIController>());
		// The back key on RBRCredits loads RBROptions; the following Step lets the options scripts
		// start.
		Tap(true);
		Assert.Equal("RBROptions", Application.loadedLevelName);
		Engine.Step();

		// Shown lists the four sprite names, then the three label texts, in this fixed order.
		string[] sprites = { "music sprite", "sound sprite", "control sprite", "camera sprite" }, labels = { "control label", "camera label", "sensitivity" };
		string[] Shown() { return sprites.Select(n => SpriteName(Find(n))).Concat(labels.Select(n => Text(Find(n)))).ToArray(); }
		// Control type 1 appears as "Tap", and only the second radio checkbox is checked.
		Assert.Equal(new[] { "button_music_off", "button_sound_off", "button_tap", "button_static", "Tap", "Static", "3" }, Shown());
		Assert.Equal(new[] { false, true, false }, checks.Take(3).Select(c => c.isChecked));

		// The music is stopped first, so the assertion on Music_MainMenu shows that turning music
		// on started it again.
		AudioController.StopMusic();
		// One click on each button turns music and sound on, sets the control to 0 (Tilt) and the
		// camera to 1 (Dynamic). The up-then-down clicks take sensitivity from 3 to 2.
		foreach (string button in new[] { "music", "sound", "control", "camera", "up", "down" }) Engine.Click(Find(button));
		Assert.Equal(new[] { "button_music", "button_sound", "button_tilt", "button_dynamic", "Tilt", "Dynamic", "2" }, Shown());
		Assert.Equal(new object[] { true, true, 0, 1, 2f }, new object[] { data.musicIsOn, data.soundIsOn, data.controlType, data.cameraType, data.sensitivity });
		Assert.Equal(new[] { 100f, 100f }, new[] { "Music", "Sound" }.Select(c => AudioController.categoryVolumes[c]));
		Assert.Equal("Music_MainMenu", AudioController.music);

		// The checkbox chosen sets the control type; the old one's deselect does not undo it.
		Engine.Click(checks[2].gameObject);
		// The checks[2] click sets control type 2 and unchecks check1. The checks[3] click then
		// sets reverse without changing the control type.
		Engine.Click(checks[3].gameObject);
		Assert.Equal(2, data.controlType);
		Assert.False(checks[1].isChecked);
		Assert.True(data.reverse);

		// A pressed button shrinks and comes back on release.
		foreach (bool pressed in new[] { true, false })
		{
			// The press is sent through the "OnPress" message. After five frames the scale is 0.95
			// while pressed and 1 after release, compared to 3 decimals.
			Engine.Send(Find("music"), "OnPress", pressed);
			Engine.Step(5);
			Assert.Equal(pressed ? 0.95f : 1f, Find("music").transform.localScale.x, 3);
		}

		// The back key on the options screen loads the main menu.
		Tap(true);
		Assert.Equal("RBRMainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void ChapterSelectSlidesShowsStarsLocksByProgressionAndALevelOpensTheLoadout()
	{
		GameData data = StartGame();
		data.chapter = 2;
		data.progression = 17;
		// The star indices map to chapters: chapter 1 uses indices 0–14 and chapter 2 uses 15–29.
		// So chapter 1 shows 3/45 (index 1) and chapter 2 shows 3 + 1 = 4/45. 45 is 15 stages × 3
		// stars.
		data.starSystem[1] = data.starSystem[16] = 3;
		data.starSystem[17] = 1;
		ChapterSelectController select = null;
		// RBRLoadout is registered with an empty build as the target of a level click.
		Engine.AddScene("RBRLoadout", 4, () => { });
		Load("RBRChapterSelect", 3, () =>
		{
			select = Add<ChapterSelectController>("chapter select");
			select.chapterButtonsChapter = Add<TweenPosition>("strip").gameObject;
			select.chapterButtonsBase = Add<TweenPosition>("level panel").gameObject;
			select.starsAmts = Enumerable.Range(1, 4).Select(c => Label("stars" + c)).ToArray();
			select.starsAmtLevel = Label("chapter stars");
			for (int c = 1; c <= 4; c++)
			{
				ButtonChapterSelect chapter = Add<ButtonChapterSelect>("chapter" + c, select.chapterButtonsChapter);
				chapter.controller = select.gameObject;
				chapter.chapter = c;
			}
			// There are 15 level buttons named level{l}{s}; for example, "level35" is level 3,
			// stage 5.
			for (int l = 1; l <= 3; l++)
				for (int s = 1; s <= 5; s++)
				{
					ButtonLevelSelect level = Add<ButtonLevelSelect>("level" + l + s, select.chapterButtonsBase);
					level.level = l;
					level.stage = s;
				}
		});
		// Ten frames let the tweens reach their targets.
		Engine.Step(10);

		// The strip is on chapter 2 and its level panel is open, as the player did not come from the menu.
		Assert.Equal(-300f, select.chapterButtonsChapter.transform.localPosition.x, 3);
		// The strip sits at x −300 for chapter 2, and MoveChapterButton(−1) later brings it to 0.
		// The level panel sits at y 800.
		Assert.Equal(800f, select.chapterButtonsBase.transform.localPosition.y, 3);
		Assert.Equal(new[] { "3/45", "4/45", "0/45", "0/45" }, select.starsAmts.Select(Text));
		Assert.Equal("4/45", Text(select.starsAmtLevel));
		// At progression 17 only chapters 1 and 2 are unlocked.
		Assert.Equal(new[] { true, true, false, false }, Enumerable.Range(1, 4).Select(c => Find("chapter" + c).GetComponent<ButtonChapterSelect>().isUnlocked));
		bool Open(string level) { return Find(level).GetComponent<ButtonLevelSelect>().isUnlocked; }
		// Stages 2-1-1 to 2-1-3 (indices 16 to 18) are open at progression 17.
		Assert.True(Open("level13"));
		// "level14" is stage 2-1-4, index 19, which lies past what progression 17 opens.
		Assert.False(Open("level14"));

		select.MoveChapterButton(-1);
		Engine.Step(10);
		Assert.Equal(0f, select.chapterButtonsChapter.transform.localPosition.x, 3);
		// Clicking the locked chapter 3 leaves chapterSelected at 2. Clicking chapter 1 then shows
		// its 3/45 stars and opens level 1-3-5.
		Engine.Click(Find("chapter3"));
		Assert.Equal(2, select.chapterSelected);
		Engine.Click(Find("chapter1"));
		Assert.Equal("3/45", Text(select.starsAmtLevel));
		Assert.True(Open("level35"));

		// Choosing 1-3-5 writes chapter, level and stage to GameData and loads RBRLoadout.
		Engine.Click(Find("level35"));
		Assert.Equal(new[] { 1, 3, 5 }, new[] { data.chapter, data.level, data.stage });
		Assert.Equal("RBRLoadout", Application.loadedLevelName);
	}

	[Fact]
	public void LoadoutSelectsAnOwnedWeaponAndALockedOneOpensTheWarningWithItsUnlockStage()
	{
		GameData data = StartGame();
		data.weaponLevels = new[] { 1, 0, 2, 0 };
		data.weapon = 10;
		data.progression = 20;
		GameObject warning = null;
		LoadoutController loadout = null;
		Load("RBRLoadout", 4, () =>
		{
			loadout = Add<LoadoutController>("loadout");
			loadout.weaponSprites = new GameObject[4];
			loadout.weaponLevel = new GameObject[4];
			loadout.weaponHighlights = new GameObject[4];
			// There are four weapon slots with weaponNum 1 to 4. Each has a sprite, a frame and a
			// highlight as children.
			for (int i = 0; i < 4; i++)
			{
				ButtonLoadoutSelectWeapon slot = Add<ButtonLoadoutSelectWeapon>("weapon" + (i + 1));
				slot.weaponNum = i + 1;
				loadout.weaponSprites[i] = Sprite("weapon sprite" + (i + 1), slot.gameObject);
				loadout.weaponLevel[i] = Sprite("frame" + (i + 1), slot.gameObject);
				loadout.weaponHighlights[i] = Child(slot.gameObject, "highlight" + (i + 1));
			}
			LoadoutWarningController panel = Add<LoadoutWarningController>("warning");
			warning = panel.gameObject;
			panel.weaponIcon = Sprite("warning icon", warning);
			panel.warningLabel = Label("warning label", warning);
			Add<ButtonCloseLoadoutWarning>("close", warning);
		});
		Engine.Step();

		// Sprite names follow weapon{number}_{level}; for example, weapon 3 at level 2 is
		// "weapon3_2". Before any click, the highlight is on the third slot.
		Assert.Equal(new[] { "weapon1_1", "weapon2_0", "weapon3_2", "weapon4_0" }, loadout.weaponSprites.Select(SpriteName));
		Assert.Equal("frame_upgrade_0", SpriteName(loadout.weaponLevel[1]));
		Assert.Equal(new[] { false, false, true, false }, loadout.weaponHighlights.Select(h => h.activeInHierarchy));
		Assert.False(warning.activeInHierarchy);

		// Clicking an owned weapon stores its number in data.weapon and moves the highlight to it.
		Engine.Click(Find("weapon1"));
		Assert.Equal(1, data.weapon);
		Assert.Equal(new[] { true, false, false, false }, loadout.weaponHighlights.Select(h => h.activeInHierarchy));

		// Weapon 2 unlocks at progression 5, so it can be bought; weapon 4 needs 30.
		Engine.Click(Find("weapon2"));
		// An unowned but unlocked weapon opens the warning reading "Available". The close button
		// hides it again.
		Assert.True(warning.activeInHierarchy);
		Assert.Equal("Available", Text(Find("warning label")));
		Engine.Click(Find("close"));
		Assert.False(warning.activeInHierarchy);
		// A locked weapon's warning shows its icon and unlock stage, and data.weapon stays 1.
		Engine.Click(Find("weapon4"));
		Assert.True(warning.activeInHierarchy);
		Assert.Equal("weapon4_0", SpriteName(Find("warning icon")));
		Assert.Equal("Unlocks at stage 3-1,\nKeep playing!", Text(Find("warning label")));
		Assert.Equal(1, data.weapon);
	}

	/// <summary>
	/// Builds five boost children, each with a sprite, a border and a price label, plus the boost
	/// and gold labels. BoostController is added only after all of these children exist.
	/// </summary>
	static GameObject BuildBoosts()
	{
		GameObject panel = new GameObject("boosts");
		for (int i = 1; i <= 5; i++)
		{
			GameObject boost = Child(panel, "boost" + i);
			Sprite("sprite", boost);
			Child(boost, "border");
			Label("price", boost);
		}
		Label("labelBoost", panel);
		Label("labelGold", panel);
		panel.AddComponent<BoostController>();
		return panel;
	}

	[Fact]
	public void BoostPickerShowsOwnedBoostsAndPreviewsTheGoldLeft()
	{
		GameData data = StartGame();
		data.gold = 600;
		data.upgradeLevels[2] = 1;
		data.upgradeLevels[5] = 1;
		Load("RBRLoadout", 4, () => BuildBoosts());
		Engine.Step();
		GameObject panel = Find("boosts"), gold = Find("labelGold");
		GameObject Part(string path) { return panel.transform.FindChild(path).gameObject; }
		// With these upgrade levels, boosts 1, 2 and 4 are visible and boosts 3 and 5 are hidden.
		Assert.Equal(new[] { true, true, false, true, false }, Enumerable.Range(1, 5).Select(i => Part("boost" + i).activeInHierarchy));
		Assert.Equal(new[] { "500", "750", "1000", "500", "1500" }, Enumerable.Range(1, 5).Select(i => Text(Part("boost" + i + "/price"))));
		Assert.Equal("600", Text(gold));

		// The boosts are wired to the panel's receivers by the scene's buttons.
		Engine.Send(panel, "OnBoostSpeed");
		// Choosing speed (price 500) sets boost 1, shows its border and previews 600 − 500 = 100
		// gold. The final check shows data.gold itself stays 600.
		Assert.Equal(1, data.boost);
		Assert.True(Part("boost1/border").activeInHierarchy);
		Assert.Equal("100", Text(gold));
		// Choosing another boost while one is chosen keeps boost 1 and plays Sound_UI_2.
		Engine.Send(panel, "OnBoostDistraction");
		Assert.Equal(1, data.boost);
		Assert.Equal("Sound_UI_2", AudioController.played.Last());
		// Choosing speed a second time clears it: boost goes to 0, the border is hidden and the
		// preview returns to 600.
		Engine.Send(panel, "OnBoostSpeed");
		Assert.Equal(0, data.boost);
		Assert.False(Part("boost1/border").activeInHierarchy);
		Assert.Equal("600", Text(gold));
		Assert.Equal(600, data.gold);

		// Without power-up slots there is no boost panel.
		data.upgradeLevels[2] = 0;
		// hidden captures the panel from the second load, so the check reads the newly built
		// panel.
		GameObject hidden = null;
		Load("RBRLoadout", 4, () => hidden = BuildBoosts());
		Engine.Step();
		Assert.False(hidden.activeInHierarchy);
	}

	/// <summary>
	/// Builds a diary entry with its type (0 for zombie, 1 for power-up), its number, a label and a
	/// highlight child.
	/// </summary>
	static ButtonDiarySelection Entry(GameObject list, string name, int type, int number)
	{
		ButtonDiarySelection entry = Add<ButtonDiarySelection>(name, list);
		entry.entryType = type;
		entry.entryNumber = number;
		entry.label = Label(name + " label", entry.gameObject);
		entry.highlight = Child(entry.gameObject, name + " highlight");
		return entry;
	}

	[Fact]
	public void DiaryOpensOnRecordsAndItsTabsAndEntriesShowWhatProgressionUnlocked()
	{
		GameData data = StartGame();
		data.progression = 3;
		data.zombiesKilled = 42;
		data.endlessRecord2 = 12.34f;
		data.highwayRecord = 900;
		DiaryMainController diary = null;
		// The arrays are one longer than the entry counts, so entries are indexed from 1 and index
		// 0 stays null.
		ButtonDiarySelection[] zombie = new ButtonDiarySelection[20], powerUp = new ButtonDiarySelection[15];
		Load("RBRDiary", 8, () =>
		{
			GameObject zombies = new GameObject("camera zombie"), powerUps = new GameObject("camera power-up");
			GameObject zombieList = Child(zombies, "list"), powerUpList = Child(powerUps, "list");
			// There are 19 zombie entries of type 0 and 14 power-up entries of type 1. Each list
			// gets its controller after its entries exist.
			for (int i = 1; i <= 19; i++) zombie[i] = Entry(zombieList, "zombieOption" + i, 0, i);
			for (int i = 1; i <= 14; i++) powerUp[i] = Entry(powerUpList, "powerUpOption" + i, 1, i);
			zombieList.AddComponent<DiaryZombieController>();
			powerUpList.AddComponent<DiaryPowerUpController>();
			diary = Add<DiaryMainController>("diary");
			diary.cameraZombie = zombies; diary.cameraPowerUp = powerUps;
			diary.diaryFrame = Sprite("frame"); diary.diaryZombiePhoto = Sprite("zombie photo"); diary.diaryPowerUpPhoto = Sprite("power-up photo");
			diary.labelDesc = Label("description"); diary.recordLabel = Child(null, "record label"); diary.recordValue = Child(null, "record value");
			// Six record labels go under recordValue and are assigned in this order, from zombies
			// killed to the highway record.
			GameObject[] r = new[] { "killed", "collected", "endless1", "endless2", "endless3", "highway" }.Select(n => Label(n, diary.recordValue)).ToArray();
			diary.labelZombiesKilled = r[0]; diary.labelPowerUpCollected = r[1]; diary.labelEndlessRecord1 = r[2];
			diary.labelEndlessRecord2 = r[3]; diary.labelEndlessRecord3 = r[4]; diary.labelHighwayRecord = r[5];
			for (int t = 0; t < 3; t++) Add<ButtonDiaryTab>("tab" + t).tabNumber = t;
		});
		Engine.Step();

		// The diary opens on the records: a blank frame, with the zombie camera and the
		// description hidden.
		Assert.Equal("diary_frame_blank", SpriteName(diary.diaryFrame));
		Assert.False(diary.cameraZombie.activeInHierarchy || diary.labelDesc.activeInHierarchy);
		// endlessRecord2 of 12.34 shows as "12.3m", and an unset record shows as "0.0m".
		Assert.Equal(new[] { "42", "0", "0.0m", "12.3m", "900" }, new[] { "killed", "collected", "endless1", "endless2", "highway" }.Select(n => Text(Find(n))));

		// The power-up tab needs progression 3.
		data.progression = 2;
		// At progression 2, clicking the power-up tab leaves the records showing.
		Engine.Click(Find("tab1"));
		Assert.False(diary.cameraPowerUp.activeInHierarchy);
		Assert.True(diary.recordValue.activeInHierarchy);
		data.progression = 3;

		Engine.Click(Find("tab0"));
		Assert.True(diary.cameraZombie.activeInHierarchy);
		// At progression 3, zombie entries 1–3 are shown and entry 4 is hidden. The photo starts
		// on entry 1.
		Assert.Equal(new[] { true, true, true, false }, Enumerable.Range(1, 4).Select(i => zombie[i].gameObject.activeInHierarchy));
		Assert.Equal("zombie_diary_1", SpriteName(diary.diaryZombiePhoto));
		// Clicking entry 3 switches the photo and the description and moves the highlight off
		// entry 1.
		Engine.Click(zombie[3].gameObject);
		Assert.Equal("zombie_diary_3", SpriteName(diary.diaryZombiePhoto));
		Assert.StartsWith("Zigzagger\n", Text(diary.labelDesc));
		Assert.True(zombie[3].highlight.activeInHierarchy);
		Assert.False(zombie[1].highlight.activeInHierarchy);

		Engine.Click(Find("tab1"));
		Assert.False(diary.cameraZombie.activeInHierarchy);
		// Power-up entry 5 is shown and entry 6 is hidden at progression 3; the tab opens on the
		// first power-up.
		Assert.Equal(new[] { true, false }, new[] { 5, 6 }.Select(i => powerUp[i].gameObject.activeInHierarchy));
		Assert.Equal("upgrade1_1", SpriteName(diary.diaryPowerUpPhoto));
		Assert.Equal("Healing\nGives back 20 health.", Text(diary.labelDesc));
		Engine.Click(powerUp[4].gameObject);
		Assert.Equal("upgrade5_2", SpriteName(diary.diaryPowerUpPhoto));
		Assert.Equal("Speed Lv.2", Text(powerUp[4].label));
	}

	/// <summary>
	/// Two panel prefabs share PanelAnimator, one plain sprite and one animated ping-pong variant.
	/// The dream black fades from alpha 1 to 0, and the background carries TiledBG.
	/// </summary>
	static CutsceneController BuildCutscene()
	{
		GameObject panel = Engine.Prefab("panel");
		panel.AddComponent<tk2dSprite>();
		panel.AddComponent<PanelAnimator>();
		GameObject pingPong = Engine.Prefab("ping-pong panel");
		pingPong.AddComponent<tk2dAnimatedSprite>();
		pingPong.AddComponent<PanelAnimator>();
		GameObject black = Sprite("dream black");
		black.AddComponent<AnimateAlpha>().alphaFrom = 1f;
		black.GetComponent<AnimateAlpha>().alphaTo = 0f;
		Add<Renderer>("background").gameObject.AddComponent<TiledBG>();
		CutsceneController cutscene = Add<CutsceneController>("cutscene");
		cutscene.cutscenePanel = panel; cutscene.cutscenePanelPingPong = pingPong;
		cutscene.cutsceneCamera = new GameObject("camera");
		cutscene.dreamTexts = new[] { Child(null, "text1"), Child(null, "text2") };
		cutscene.dreamBlack = black;
		return cutscene;
	}

	/// <summary>
	/// Collects every PanelAnimator that FindObjectsOfType returns, as an array.
	/// </summary>
	static PanelAnimator[] Panels() { return Object.FindObjectsOfType(typeof(PanelAnimator)).Cast<PanelAnimator>().ToArray(); }

	/// <summary>
	/// Every scene a cutscene can lead to is registered with an empty build, and both background
	/// materials are registered as assets before RBRCutscene loads at index 7.
	/// </summary>
	static CutsceneController LoadCutscene(int number, int progression)
	{
		GameData data = StartGame();
		data.cutsceneNum = number;
		data.progression = progression;
		foreach (string scene in new[] { "RBRLoading", "RBRChapterSelect", "RBRMainMenu", "RBRLoadout" }) Engine.AddScene(scene, 2, () => { });
		Engine.AddAsset("material_bg_1", new Material());
		Engine.AddAsset("material_bg_2", new Material());
		CutsceneController cutscene = null;
		Load("RBRCutscene", 7, () => cutscene = BuildCutscene());
		return cutscene;
	}

	/// <summary>
	/// Each case gives a cutscene number and the scene the tap after it loads.
	/// </summary>
	[Theory]
	[InlineData(2, "RBRLoadout")]
	[InlineData(3, "RBRLoadout")]
	[InlineData(5, "RBRChapterSelect")]
	[InlineData(8, "RBRMainMenu")]
	public void ATapSkipsTheCutsceneToItsLastPageAndTheNextTapGoesOn(int number, string next)
	{
		CutsceneController cutscene = LoadCutscene(number, 5);
		// After 0.3 seconds at least one panel is out, but not all of them.
		Engine.Run(0.3f);
		Assert.InRange(Panels().Length, 1, cutscene.panelAmt - 1);
		if (number == 2)
		{
			// Panel 2 slides in from 30 to the left at 50 a second and fades in.
			PanelAnimator second = Panels()[1];
			Assert.InRange(second.GetComponent<tk2dSprite>().color.a, 0.01f, 0.99f);
			Assert.Equal(-28f, second.transform.position.x, 3);
		}
		GameObject background = Find("background");
		// The background is scaled to 100, and its texture offset has moved from zero.
		Assert.Equal(100f, background.transform.localScale.x);
		Assert.NotEqual(new Vector2(0, 0), background.renderer.material.GetTextureOffset("_MainTex"));

		// A press held past the skip's 0.1 s skips once and goes no further.
		Input.heldButtons.Add("Fire1");
		Engine.Run(0.3f);
		Input.heldButtons.Clear();
		// The held press skipped to the last page, but the scene has not changed.
		Assert.Equal("RBRCutscene", Application.loadedLevelName);
		PanelAnimator[] panels = Panels();
		Assert.Equal(cutscene.panelAmt, panels.Length);
		for (int i = 0; i < panels.Length; i++)
		{
			// Every panel sits at its configured position for this cutscene, fully opaque, with
			// sprite cutscene{number}_{index + 1}.
			Assert.Equal(cutscene.panelPositions[number - 1, i], panels[i].transform.position);
			Assert.Equal(1f, panels[i].GetComponent<tk2dSprite>().color.a);
			Assert.Equal("cutscene" + number + "_" + (i + 1), panels[i].GetComponent<tk2dSprite>().spriteName);
		}
		// Only cutscene 3 moves the camera, to y −150.
		Assert.Equal(number == 3 ? -150f : 0f, cutscene.cutsceneCamera.transform.position.y);
		// Fifteen more seconds add no panels once the page is complete.
		Engine.Run(15f);
		Assert.Equal(cutscene.panelAmt, Panels().Length);

		Tap();
		Assert.Equal(next, Application.loadedLevelName);
		// previousScene is 7, RBRCutscene's build index here, only for cutscene 5, and 0 for the
		// others.
		Assert.Equal(number == 5 ? 7 : 0, Object.FindObjectOfType<GameData>().previousScene);
	}

	[Fact]
	public void TheDreamNarrationCannotBeSkippedItsPanelsPlayOutAndATapStartsTheFirstStage()
	{
		// Cutscene 1 at progression 0 starts with the dream narration.
		CutsceneController cutscene = LoadCutscene(1, 0);
		Engine.Step();
		GameObject black = cutscene.dreamBlack;
		Assert.True(black.activeInHierarchy);
		// This early tap is not a skip: the texts, the fade and the panels still follow on their
		// own timing.
		Tap();
		Engine.Run(1.1f);
		Assert.True(cutscene.dreamTexts[0].activeInHierarchy);
		Engine.Run(2f);
		Assert.True(cutscene.dreamTexts[1].activeInHierarchy);
		Engine.Run(2.5f);
		Assert.InRange(black.GetComponent<tk2dSprite>().color.a, 0.3f, 0.7f);
		Assert.Empty(Panels());

		// After about 6.15 seconds in total the black is fully clear and the first panel appears.
		// Then 14.5 more seconds bring all 9 panels and complete the cutscene.
		Engine.Run(0.55f);
		Assert.Equal(0f, black.GetComponent<tk2dSprite>().color.a);
		Assert.Single(Panels());
		Engine.Run(14.5f);
		Assert.Equal(9, Panels().Length);
		Assert.True(cutscene.cutsceneComplete);
		// The tap after the completed narration loads RBRLoading.
		Tap();
		Assert.Equal("RBRLoading", Application.loadedLevelName);
	}

	[Fact]
	public void TheMainMenuShopButtonShowsTheNewMarkerWhileAnItemIsNew()
	{
		GameData data = StartGame();
		data.newItems[5] = true;
		ShopSprite shop = null;
		Engine.AddScene("RBRMainMenu", 1, () =>
		{
			shop = Add<ShopSprite>("shop");
			shop.spriteNew = Child(shop.gameObject, "new");
			// The build sets the marker to the opposite of the expected state, so each assertion
			// shows that ShopSprite itself set it.
			shop.spriteNew.SetActive(!data.newItems[5]);
		});
		Application.LoadLevel("RBRMainMenu");
		Engine.Step();
		Assert.True(shop.spriteNew.activeInHierarchy);
		data.newItems[5] = false;
		// Reloading the menu after clearing the flag makes ShopSprite hide the marker.
		Application.LoadLevel("RBRMainMenu");
		Engine.Step();
		Assert.False(shop.spriteNew.activeInHierarchy);
	}
}
