// The menu's store (HudShop: balance, category tabs, item cards with their buy buttons, the purchase,
// item-info and wait popups), the free daily supply with its crates popup, and the daily challenge
// banner on the main panel.
using System;
using UnityEngine;
using Buy = UIShopButton.EType;

namespace Host
{
	static partial class Scenes
	{
		static partial void MenuShop(GameObject ui)
		{
			GameObject store = MenuPanel("Store"), main = MenuPanel("Main"), popups = MenuPanel("Popups");
			SRC_MainMenu menu = ui.GetComponent<SRC_MainMenu>();
			GameObject info = MenuPopup(store, "ItemInfo", "");
			UILocalize title = Build.Add<UILocalize>(Build.Label(info, "Title").gameObject);
			UILocalize desc = Build.Add<UILocalize>(Build.Label(info, "Description").gameObject);
			ShopClose(info, "Close");

			GameObject consumables = Build.Go("Consumables", store), upgrades = Build.Go("Upgrades", store);
			GameObject premiums = Build.Go("Premiums", store), gems = Build.Go("Gems", store);
			Action<GameObject, string, EStoreElementType, Action<UIShopElement>> card = (panel, name, type, set) =>
			{
				UIShopElement e = ShopCard(panel, name, type, set, type == EStoreElementType.GemsPack ? new[] { Buy.BuyWithMoney } : new[] { Buy.BuyWithCredits, Buy.BuyWithJewels });
				Build.Add<SRC_StoreItem>(e.gameObject, s => { s.ShowPopUp = info; s.localTitle = title; s.localDesc = desc; });
			};
			foreach (Consumable.EType t in Enum.GetValues(typeof(Consumable.EType)))
				card(consumables, t.ToString(), EStoreElementType.Consumable, e => e.m_ConsumableType = t);
			foreach (Upgrade.EType t in Enum.GetValues(typeof(Upgrade.EType)))
				card(upgrades, t.ToString(), EStoreElementType.Upgrade, e => e.m_UpgradeType = t);
			foreach (Premium.EType t in Enum.GetValues(typeof(Premium.EType)))
				card(premiums, t.ToString(), EStoreElementType.Premium, e => e.m_PremiumType = t);
			foreach (Unlock.EType t in new[] { Unlock.EType.NaviBandLvl1, Unlock.EType.NaviBandLvl2, Unlock.EType.NaviBandLvl3, Unlock.EType.NaviBandLvl4, Unlock.EType.NaviBandLvl5 })
				card(premiums, t.ToString(), EStoreElementType.Unlock, e => e.m_UnlockType = t);
			foreach (GemsPack.EType t in new[] { GemsPack.EType.gems10, GemsPack.EType.gems20, GemsPack.EType.gems50, GemsPack.EType.gems100, GemsPack.EType.gems1000 })
				card(gems, t.ToString(), EStoreElementType.GemsPack, e =>
				{
					e.m_GemsPackType = t;
					e.m_DescriptionText = Build.Label(e.gameObject, "Description");
					e.m_LocalizerKey = "StoreItem_GemsPack_Description";
				});

			GameObject purchase = MenuPopup(store, "PopUp Purchase", "");
			HudShop shop = Build.Add<HudShop>(store, h =>
			{
				h.Credits_Amount_Label = Build.Label(store, "Coins");
				h.Jewels_Amount_Label = Build.Label(store, "Gems");
				h.labelStoreError = Build.Label(store, "StoreError");
				h.Consumables_Panel = Build.Add<UIDraggablePanel>(consumables);
				h.Upgrades_Panel = Build.Add<UIDraggablePanel>(upgrades);
				h.Premiums_Panel = Build.Add<UIDraggablePanel>(premiums);
				h.GemsPack_Panel = Build.Add<UIDraggablePanel>(gems);
				h.popupWaiting = MenuPopup(store, "Waiting", "Please wait...");
				h.m_PopUpPurchase = Build.Add<SRC_PopUpPurchase>(purchase, p =>
				{
					p.m_Text = Build.Label(purchase, "Message");
					p.m_CancelButton = ShopClose(purchase, "Cancel");
				});
				Build.Button<UIButtonOnClick>(purchase, "OK", b => { b.function = EUIButtonFunctions.StorePopUpPurchaseOk; b.parameter = purchase.name; });
			});

			// The tabs: each shows its panel, turns its cards face up and refreshes the cards.
			GameObject[] panels = { consumables, upgrades, premiums, gems };
			string[] tabs = { "01 Consumables", "02 Upgrades", "03 Premiums", "04 Gems" };
			for (int i = 0; i < panels.Length; i++)
			{
				GameObject panel = panels[i];
				GameObject tab = Build.Button<SRC_ShowAndHide>(store, tabs[i], s => { s.ShowItems = new[] { panel }; s.HideItems = Array.FindAll(panels, p => p != panel); }).gameObject;
				Build.Add<SRC_StoreReset>(tab, r => r.items = Array.ConvertAll(panel.GetComponentsInChildren<SRC_FlipItemStore>(true), f => f.gameObject));
				Build.Add<UIShopCategoryButton>(tab, c => c.m_Type = (EStoreElementType)(i < 2 ? i : i + 1));
			}
			Build.Button<SRC_ShowAndHide>(store, "Back", s => { s.ShowItems = new[] { main }; s.HideItems = new[] { store }; });
			Build.Add<BackButtonManager_Menu>(store, b =>
			{
				b.myFunction = BackButtonManager_Menu.ButtonFunction.Store; b.guiCurrentScreen = store; b.guiBackButton = main;
				b.guiPopUpScreen = purchase; b.guiPopUpFailScreen = menu != null ? menu.m_PopUpServerDown : null;
			});

			// Today's challenge on the main panel.
			Build.Add<SRC_DailyChallenges_ShowMenu>(main, d => { d.dailyChallenge = Build.Label(main, "DailyChallenge"); d.mainMenu = true; });

			// The free daily supply: what a crate can hold (weights and quantities are scene data), and the crates popup.
			GameObject supply = Build.Go("FreeDailySupply", ui);
			int[] chance = { 30, 10, 15, 25, 10, 5, 25 }, quantity = { 2, 1, 1, 2, 1, 1, 2 };
			string[] kinds = { "CreditMagnet", "FenixWings", "FenixShield", "HealthGel", "DropZone", "SecondChance", "PsychGel" };
			for (int i = 0; i < kinds.Length; i++)
				Build.Add<FreeDailySupply>(Build.Go(kinds[i], supply), f =>
				{
					f.m_eType = (FreeDailySupply.EType)i; f.m_Chance = chance[i]; f.m_Quantity = quantity[i];
					f.m_SpriteIconName = "Icon_" + kinds[i]; f.m_LocalizerKey = "StoreItem_Cons_" + kinds[i] + "_Title";
				});
			GameObject crates = MenuPopup(popups, "PopUpCrates", "");
			Build.Add<FreeDailySupplyManager>(supply, m => m.m_PopUpCrates = crates);
			Build.Add<SRC_PopUpCrates>(crates, c =>
			{
				c.m_ItemSprites = new UISprite[3]; c.m_QuantityLabels = new UILabel[3]; c.m_NameLabels = new UILocalize[3];
				for (int i = 0; i < 3; i++)
				{
					GameObject crate = Build.Go("Crate" + i, crates);
					c.m_ItemSprites[i] = Build.Add<UISprite>(Build.Go("Icon", crate));
					c.m_QuantityLabels[i] = Build.Label(crate, "Quantity");
					c.m_NameLabels[i] = Build.Add<UILocalize>(Build.Label(crate, "Name").gameObject);
				}
			});
			ShopClose(crates, "Close");
		}

		// A store card: its quantity, its buy buttons (each with its price label) and the flip.
		static UIShopElement ShopCard(GameObject panel, string name, EStoreElementType type, Action<UIShopElement> set, Buy[] buys)
		{
			GameObject go = Build.Go(name, panel);
			go.AddComponent<BoxCollider>();
			foreach (Buy b in buys)
				Build.Add<UILabel>(Build.Button<UIShopButton>(go, b == Buy.BuyWithCredits ? "BuyCoins" : b == Buy.BuyWithJewels ? "BuyGems" : "Buy", x => x.m_Type = b).gameObject);
			UIShopElement e = Build.Add<UIShopElement>(go, x =>
			{
				x.m_Type = type; x.m_UpgradeLevel = new GameObject[0]; x.m_Quantity = Build.Label(go, "Quantity");
				set(x);
			});
			Build.Add<SRC_FlipItemStore>(go, f => { f.item = go; f.timeFlip = 0.5f; f.shopElementScript = e; });
			return e;
		}

		// A button that closes its popup (by name, through the button manager).
		static GameObject ShopClose(GameObject popup, string name)
		{
			return Build.Button<UIButtonOnClick>(popup, name, b => { b.function = EUIButtonFunctions.Close; b.parameter = popup.name; }).gameObject;
		}
	}
}
