// The "menu" scene's story and endless sections: the chapter wheel (SRC_LevelSelRotate) with its
// mission buttons and brief, the menu's InputManager that brings the wheel its swipes, the endless
// level buttons (UIMenuMarathonButton) with their unlock popup, and MenusGOHelper.
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	static partial class Scenes
	{
		static void MenuLevels(SRC_MainMenu menu, GameObject story, GameObject endless, GameObject store)
		{
			GameObject ui = menu.gameObject;
			Build.Add<MenusGOHelper>(Build.Go("MenusGOHelper", ui), h =>
			{
				h.StoryModeMenu = story;
				h.MarathonModeMenu = endless;
				h.StoreMenu = store;
			});
			MenuInput(ui);
			ChapterWheel(story);

			SRC_PopUpMarathonUnlocked popUp = UnlockPopUp(endless);
			var marathon = new UIMenuMarathonButton[5];
			for (int i = 0; i < 5; i++) marathon[i] = MarathonButton(endless, i + 1, popUp);
			// SRC_MainMenu checks these buttons' locks at its Start.
			menu.MarathonLvl1 = marathon[0]; menu.MarathonLvl2 = marathon[1]; menu.MarathonLvl3 = marathon[2]; menu.MarathonLvl4 = marathon[3]; menu.MarathonLvl5 = marathon[4];
		}

		// The InputManager and its FingerGestures recognizers (the menu's, and a level's: parent
		// null); the area delegate lets a gesture begin on a widget the wheel registers (through
		// the "2D UICamera").
		static void MenuInput(GameObject parent)
		{
			GameObject go = Build.Go("InputManager", parent);
			Build.Add<com.sellaria.InputManager>(go);
			AreaGestureRecognizerDelegate area = Build.Add<AreaGestureRecognizerDelegate>(go);
			Build.Add<SwipeRecognizer>(go, r => r.Delegate = area);
			Build.Add<DragRecognizer>(go, r => r.Delegate = area);
			Build.Add<TapRecognizer>(go, r => r.Delegate = area);
		}

		static void ChapterWheel(GameObject story)
		{
			GameObject wheel = Build.Go("Wheel", story);
			SRC_LevelSelRotate rot = Build.Add<SRC_LevelSelRotate>(wheel);
			rot.turnTime = 0.3f;
			// Chapter k+1 lands on the selected slot (315 degrees) after k downward 45-degree steps.
			rot.buttons = new GameObject[5];
			for (int k = 0; k < 5; k++)
			{
				GameObject b = Build.Go("Chapter" + (k + 1), wheel);
				b.AddComponent<BoxCollider>();
				Build.Add<UIChapterButton>(b, c => c.m_Type = (EChapters)k);
				b.transform.rotation = Quaternion.Euler(0, 0, 315 + 45 * k);
				Build.Label(b, "Number", (k + 1).ToString());
				Build.Add<SRC_EnableChild>(b, e => e.children = new[] { Build.Go("Selected", b), Build.Go("Top", b), Build.Go("Side", b) });
				rot.buttons[k] = b;
			}
			rot.SwipeArea = Build.Add<UIWidget>(Build.Go("SwipeArea", story));
			rot.SwipeArea.transform.localPosition = new Vector3(0, 0, 1);
			rot.SwipeArea.transform.localScale = new Vector3(10000, 10000, 1);

			GameObject brief = Build.Go("Brief", story);
			rot.levelTitle = Build.LocLabel(brief, "Title");
			rot.levelBrief = Build.LocLabel(brief, "Text");
			GameObject unlock = Build.Go("Unlock", story);
			rot.unlockLevel_Title = Build.LocLabel(unlock, "Title");
			rot.unlockLevel = Build.LocLabel(unlock, "Hint");
			rot.unlockLevel_Boss = Build.LocLabel(unlock, "Boss");

			// "0N Button Lvl": mission N, shown "Normal" (tap: select it, read its brief) or
			// "Selected" (tap: start it); "05 Button Lvl" is looked up and hidden by the wheel.
			var normal = new GameObject[4];
			var selected = new GameObject[4];
			var normalLoc = new UILocalize[4];
			var selectedLoc = new UILocalize[4];
			for (int n = 0; n < 4; n++)
			{
				GameObject lvl = Build.Go("0" + (n + 1) + " Button Lvl", story);
				normal[n] = MissionVariant(lvl, "Normal", n, out normalLoc[n]);
				selected[n] = MissionVariant(lvl, "Selected", n, out selectedLoc[n]);
				selected[n].SetActive(false);
				int level = n + 1;
				Build.Add<SRC_LevelBrief>(normal[n], s => { s.levelName = level; s.Title = rot.levelBrief; s.Brief = rot.levelTitle; });
				Build.Add<SRC_LevelSectionLoadLevel>(selected[n], s => s.level = level);
			}
			for (int n = 0; n < 4; n++)
			{
				var show = new List<GameObject> { selected[n] };
				var hide = new List<GameObject> { normal[n] };
				for (int o = 0; o < 4; o++) if (o != n) { show.Add(normal[o]); hide.Add(selected[o]); }
				Build.Add<SRC_ShowAndHide>(normal[n], s => { s.ShowItems = show.ToArray(); s.HideItems = hide.ToArray(); });
			}
			Build.Go("05 Button Lvl", story);
			rot.mission1Button = normal[0]; rot.mission2Button = normal[1]; rot.mission3Button = normal[2]; rot.mission4Button = normal[3];
			rot.mission1ButtonSel = selected[0]; rot.mission2ButtonSel = selected[1]; rot.mission3ButtonSel = selected[2]; rot.mission4ButtonSel = selected[3];
			rot.mission1 = normalLoc[0]; rot.mission2 = normalLoc[1]; rot.mission3 = normalLoc[2]; rot.mission4 = normalLoc[3];
			rot.mission1_sel = selectedLoc[0]; rot.mission2_sel = selectedLoc[1]; rot.mission3_sel = selectedLoc[2]; rot.mission4_sel = selectedLoc[3];
		}

		// A mission button variant: a collider and "Font_Resize1" with the chapter label (and the
		// "Title" the wheel sets on missions 2 and 3).
		static GameObject MissionVariant(GameObject lvl, string name, int n, out UILocalize chapter)
		{
			GameObject v = Build.Go(name, lvl);
			v.AddComponent<BoxCollider>();
			GameObject font = Build.Go("Font_Resize1", v);
			if (n == 1 || n == 2) Build.LocLabel(font, "Title", "LevelSelection_But_Mission" + (n + 1));
			chapter = Build.LocLabel(font, "Chapter");
			return v;
		}

		static SRC_PopUpMarathonUnlocked UnlockPopUp(GameObject endless)
		{
			GameObject go = Build.Go("UnlockPopUp", endless, false);
			SRC_PopUpMarathonUnlocked p = Build.Add<SRC_PopUpMarathonUnlocked>(go);
			p.m_ChapterName = Build.LocLabel(go, "Chapter");
			p.m_ButtonCredits = Build.Button<UIUnlockLevelButton>(go, "BuyWithCoins", b => { b.m_Type = UIUnlockLevelButton.EType.BuyWithCredits; b.m_RelatedPopUp = p; }).gameObject;
			p.m_CreditPriceLabel = Build.Label(p.m_ButtonCredits, "Price");
			p.m_ButtonJewels = Build.Button<UIUnlockLevelButton>(go, "BuyWithGems", b => { b.m_Type = UIUnlockLevelButton.EType.BuyWithJewels; b.m_RelatedPopUp = p; }).gameObject;
			p.m_JewelPriceLabel = Build.Label(p.m_ButtonJewels, "Price");
			return p;
		}

		// "Endless N": the level's button, showing "Button" when unlocked and "Lock" when locked.
		static UIMenuMarathonButton MarathonButton(GameObject endless, int n, SRC_PopUpMarathonUnlocked popUp)
		{
			return Build.Button<UIMenuMarathonButton>(endless, "Endless " + n, b =>
			{
				b.m_Level = Unlock.EType.MarathonLvl1 + (n - 1);
				b.m_BuyPopUp = popUp;
				b.m_Button = Build.Add<UISprite>(Build.Go("Button", b.gameObject, false));
				Build.LocLabel(b.m_Button.gameObject, "Title", "Endless_0" + n);
				b.m_LockButton = Build.Add<UISprite>(Build.Go("Lock", b.gameObject));
				Build.LocLabel(b.m_LockButton.gameObject, "Title", "StoreItem_Unlo_MarathonLvl" + n + "_Description");
			});
		}
	}
}
