// The "menu" scene's main parts: the NGUI root with the 2D UICamera, SRC_MainMenu with its "SoundFX"
// cookery book, the main menu buttons, character selection, Ranger HQ, settings and language, the
// popups, and the back key (BackButtonManager_Menu) on each panel. The panels' other parts are
// built by MenuLevels, MenuShop and MenuSocial.
using System;
using UnityEngine;
using BackFn = BackButtonManager_Menu.ButtonFunction;
using Sound = Recipe.ERecipeName;

namespace Host
{
	static partial class Scenes
	{
		static void Menu()
		{
			// Every panel, popup and the camera object hang under this root, and SRC_MainMenu is
			// later added to the same object, so the menu script's gameObject is the UI root that
			// MenuLevels and MenuSocial also receive.
			GameObject ui = Build.Go("UI Root");
			// AddComponent returns the Camera, and its gameObject is taken back so that UICamera
			// sits on the same "2D UICamera" child as the Camera.
			Build.Add<UICamera>(Build.Go("2D UICamera", ui).AddComponent<Camera>().gameObject);
			// The fonts are registered as prefabs under Resources paths, so a lookup by
			// "GUI/Font/FNT_Play" or "GUI/Font/FNT_Cine" finds an object carrying a UIFont.
			Resources.Register("GUI/Font/FNT_Play", Engine.Prefab("FNT_Play", f => f.AddComponent<UIFont>()));
			Resources.Register("GUI/Font/FNT_Cine", Engine.Prefab("FNT_Cine", f => f.AddComponent<UIFont>()));
			// The panels (all inactive but "Popups"), made first so that its back key sees a panel only
			// when it was open at the frame's start.
			Func<string, GameObject> panel = name => Build.Go(name, ui, false);
			GameObject main = panel("Main"), story = panel("Story"), endless = panel("Endless");
			GameObject hq = panel("RangerHQ"), store = panel("Store"), settings = panel("Settings");
			GameObject chars = panel("CharacterSelection"), popups = Build.Go("Popups", ui);
			// The exit popup keeps the default state flag, so it carries PopUpState and the main
			// panel's back key can tell when it is open; "Yes" quits and "No" closes it by its
			// name.
			GameObject exit = MenuPopup(popups, "ExitPopUp", "Exit the game?");
			Build.Button<UIButtonOnClick>(exit, "Yes", b => b.function = EUIButtonFunctions.Quit);
			MenuClose(exit, "No");

			SRC_MainMenu menu = Build.Add<SRC_MainMenu>(ui, m =>
			{
				m.mainMenu = main; m.storyMode = story; m.endlessMode = endless; m.rangerHQ = hq;
				m.store = store; m.configuration = settings; m.charSelection = chars;
				// An empty text makes MenuPopup add no "Text" label; the localized Title and
				// Description below take its place.
				m.m_PopUpServerDown = MenuPopup(popups, "ServerDown", "");
				Build.LocLabel(m.m_PopUpServerDown, "Title", "Sorry");
				Build.LocLabel(m.m_PopUpServerDown, "Description", "PopUp_Title_ServerDown");
				MenuClose(m.m_PopUpServerDown, "OK");
				// With state false the waiting popup gets no PopUpState and no close button, so
				// the back key never treats it as an open popup.
				m.m_PopUpWaiting = MenuPopup(popups, "Waiting", "Please wait...", false);
			});
			MenuSoundFX(menu.gameObject);
			MenuMainButtons(menu, main, story, endless, hq, store, settings, chars, exit);
			// This must come after MenuMainButtons, because storePanel is only assigned there (the
			// "Store" button built by MenuMainButton, which carries the UIMainMenuButton).
			menu.storePanel.GetComponent<UIMainMenuButton>().m_playHavenAd = SocialPlayHaven(ui, "store");
			MenuCharacterSelection(chars, main);
			MenuRangerHQ(hq, main);
			MenuSettings(settings, main);
			// Story and Endless have no popup of their own, so their back keys go straight to the
			// main panel.
			MenuBack(story, BackFn.Game, main);
			MenuBack(endless, BackFn.Game, main);

			// MenuLevels receives the menu itself because it writes the five endless buttons into
			// the MarathonLvl fields.
			MenuLevels(menu, story, endless, store);
			MenuShop(menu, main, store, popups);
			MenuSocial(ui, main);
		}

		// The book the menu's scripts play their sounds from: one recipe (an audio step) per sound.
		static void MenuSoundFX(GameObject parent)
		{
			GameObject book = Build.Go("SoundFX", parent);
			Build.Add<CookeryBook>(book, b => b.m_Title = "SoundFX");
			// For each of the five sounds there is a child named after the enum value, holding its
			// own AudioSource, an ingredient pointing at that source, and a Recipe typed with the
			// same value.
			foreach (Sound name in new[] { Sound.eMenuDefaultOnClickAudio, Sound.eMenuStoryModeOnClickAudio,
				Sound.eMenuSFXSettingsSlide, Sound.eMenuPlayLevelAudio, Sound.eMenuChapterWheelAudio })
			{
				GameObject go = Build.Go(name.ToString(), book);
				AudioSource source = Build.Add<AudioSource>(go);
				Build.Add<AudioSourceIngredient>(go, i => i.m_AudioSources = new[] { source });
				Build.Add<global::Recipe>(go, r => r.m_Type = name);
			}
		}

		static void MenuMainButtons(SRC_MainMenu menu, GameObject main, GameObject story, GameObject endless, GameObject hq,
			GameObject store, GameObject settings, GameObject chars, GameObject exit)
		{
			// The nickname is set as plain text, while the rank is given a localized label.
			menu.nickNameLabel = Build.Label(main, "Name");
			menu.rankLabel = Build.LocLabel(main, "Rank");
			Build.Button<SRC_RangerProfile>(main, "Story", p => { p.CreateRanger = chars; p.LevelSelection = story; p.MainMenu = main; });
			// Endless is a plain toggle (show endless, hide main), whereas RangerHQ and Store use
			// UIMainMenuButton, which also carries the button type.
			menu.endlessModePanel = MenuToggle(main, "Endless", endless, main).gameObject;
			menu.rangerHQPanel = MenuMainButton(main, "RangerHQ", UIMainMenuButton.EType.RangerHQ, hq);
			menu.storePanel = MenuMainButton(main, "Store", UIMainMenuButton.EType.Store, store);
			MenuToggle(main, "Settings", settings, main);
			// With hide null, opening the exit popup leaves the main panel visible beneath it.
			menu.exitGameBtn = MenuToggle(main, "Exit", exit, null).gameObject;
			// The main panel's back key is given the exit popup both as the target and as the
			// popup, so pressing back on the main menu leads to the exit question.
			MenuBack(main, BackFn.MainMenu, exit, exit);
			// Only the three buttons stored on the menu get an extra UIButton; Story, Settings and
			// Exit get none.
			foreach (GameObject b in new[] { menu.endlessModePanel, menu.rangerHQPanel, menu.storePanel }) b.AddComponent<UIButton>();
		}

		static GameObject MenuMainButton(GameObject main, string name, UIMainMenuButton.EType type, GameObject panel)
		{
			return Build.Button<UIMainMenuButton>(main, name, b =>
			{
				// Each of these buttons shows its own panel and hides the main panel.
				b.m_eType = type; b.ShowItems = new[] { panel }; b.HideItems = new[] { main };
			}).gameObject;
		}

		static void MenuCharacterSelection(GameObject chars, GameObject main)
		{
			HudCharacterSelection hud = Build.Add<HudCharacterSelection>(chars);
			Build.Button<UICharacterSelectionElement>(chars, "Male", e => e.m_Type = UICharacterSelectionElement.EType.MaleSex);
			Build.Button<UICharacterSelectionElement>(chars, "Female", e => e.m_Type = UICharacterSelectionElement.EType.FemaleSex);
			// The letter is a child of the character panel, so OK, by hiding that panel, hides the
			// letter along with it.
			hud.letter = MenuPopup(chars, "Letter", "Welcome to the Rangers!", false);
			MenuToggle(hud.letter, "OK", main, chars);
		}

		static void MenuRangerHQ(GameObject hq, GameObject main)
		{
			Build.Add<HudRangerHQ>(hq, h =>
			{
				h.rankLabel = Build.LocLabel(hq, "Rank");
				h.nextRankLabel = Build.LocLabel(hq, "NextRank");
				h.xpOwned = Build.Label(hq, "XP");
				h.xpNeeded = Build.Label(hq, "XPNeeded");
				h.creditsBalanceLabel = Build.Label(hq, "Coins");
				h.jewelsBalanceLabel = Build.Label(hq, "Gems");
				h.totalDistanceLabel = Build.Label(hq, "TotalDistance");
				h.totalCreditsCollectedLabel = Build.Label(hq, "TotalCoins");
				h.totalNumberOfDeathsLabel = Build.Label(hq, "Deaths");
				h.totalTimePlayedLabel = Build.Label(hq, "TimePlayed");
				h.LongestDistanceLabel = Build.Label(hq, "LongestEndless");
				h.levelSlider = Build.Add<UISlider>(Build.Go("LevelBar", hq));
				h.skinMale = Build.Label(hq, "SkinMale", "male ranger").gameObject;
				h.skinFemale = Build.Label(hq, "SkinFemale", "female ranger").gameObject;
			});
			// The delete popup sits under the HQ panel, and the HQ back key is told about it
			// through the last argument at the end of this method.
			GameObject delete = MenuPopup(hq, "DeletePopUp", "Delete your ranger?");
			GameObject yes = Build.Button<SRC_RangerProfileDeleted>(delete, "Yes").gameObject;
			// The Yes object carries both scripts, SRC_RangerProfileDeleted and a Close of the
			// popup by its name.
			Build.Add<UIButtonOnClick>(yes, b => { b.function = EUIButtonFunctions.Close; b.parameter = delete.name; });
			MenuClose(delete, "No");
			// Delete opens the popup without hiding HQ (hide null).
			MenuToggle(hq, "Delete", delete, null);
			MenuToggle(hq, "Back", main, hq);
			MenuBack(hq, BackFn.TreeHouseDeleteProfile, main, delete);
		}

		static void MenuSettings(GameObject settings, GameObject main)
		{
			HudSettings hud = Build.Add<HudSettings>(settings);
			// Each slider and checkbox sends its change, by handler name, to the settings panel,
			// which is the object that HudSettings sits on.
			hud.SFXVolumeSlider = MenuSlider(settings, "SFXVolume", "OnSliderSFXChange");
			hud.MusicVolumeSlider = MenuSlider(settings, "MusicVolume", "OnSliderMusicChange");
			hud.TiltSensitivitySlider = MenuSlider(settings, "TiltSensitivity", "OnSliderTiltChange");
			hud.InvertedYCheckbox = MenuCheckbox(settings, "InvertY", "OnYAxisActivate");
			hud.USeTiltForRunCheckbox = MenuCheckbox(settings, "UseTilt", "OnTiltActivate");

			GameObject language = Build.Go("Language", settings);
			language.AddComponent<BoxCollider>();
			UIPopupList list = Build.Add<UIPopupList>(language);
			Build.Add<LanguageSelection>(language);
			SwitchFont font = Build.Add<SwitchFont>(settings);
			font._fonts.Add(Build.Add<UIFont>(Build.Go("Font", settings)));
			// One label, "Current", serves both as the popup list's text label and as the language
			// script's lang.
			Build.Add<SRC_ChangeLanguage>(language, c => { c.popup = list; c.lang = list.textLabel = Build.Label(language, "Current"); c.switchFont = font; });

			// The Back object carries two scripts: it toggles back to the main panel and also runs
			// SaveFlush.
			Build.Add<UIButtonOnClick>(MenuToggle(settings, "Back", main, settings).gameObject, b => b.function = EUIButtonFunctions.SaveFlush);
			MenuBack(settings, BackFn.Configuration, main);
		}

		// ---- small helpers of this scene ----

		static SRC_ShowAndHide MenuToggle(GameObject parent, string name, GameObject show, GameObject hide)
		{
			return Build.Button<SRC_ShowAndHide>(parent, name, s =>
			{
				s.ShowItems = new[] { show };
				// A null hide gives an empty array rather than an array that holds a null.
				s.HideItems = hide != null ? new[] { hide } : new GameObject[0];
			});
		}

		// An inactive popup with a text; PopUpState (on those closed by a Close button) tells the back key that it is open.
		static GameObject MenuPopup(GameObject parent, string name, string text, bool state = true)
		{
			// Popups are created inactive and stay hidden until a toggle shows them.
			GameObject go = Build.Go(name, parent, false);
			if (state) go.AddComponent("PopUpState");
			// Passing an empty text leaves the popup without a "Text" child.
			if (text.Length > 0) Build.Label(go, "Text", text);
			return go;
		}

		// A button of a popup that closes it (UIButtonManager's Close, by the popup's name, which also clears PopUpState).
		static GameObject MenuClose(GameObject popup, string name)
		{
			return Build.Button<UIButtonOnClick>(popup, name, b => { b.function = EUIButtonFunctions.Close; b.parameter = popup.name; }).gameObject;
		}

		static BackButtonManager_Menu MenuBack(GameObject panel, BackFn fn, GameObject back, GameObject popup = null)
		{
			return Build.Add<BackButtonManager_Menu>(panel, b =>
			{
				// guiCurrentScreen is always the panel that carries this script, while popup stays
				// null unless a popup is passed in.
				b.myFunction = fn; b.guiCurrentScreen = panel; b.guiBackButton = back; b.guiPopUpScreen = popup;
			});
		}

		// Sliders and checkboxes take touches (a collider) and report to the panel's script.
		static UISlider MenuSlider(GameObject panel, string name, string handler)
		{
			return Build.Button<UISlider>(panel, name, s => { s.eventReceiver = panel; s.functionName = handler; });
		}

		static UICheckbox MenuCheckbox(GameObject panel, string name, string handler)
		{
			return Build.Button<UICheckbox>(panel, name, c => { c.eventReceiver = panel; c.functionName = handler; });
		}
	}
}
