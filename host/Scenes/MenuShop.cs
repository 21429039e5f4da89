// The menu's store (HudShop: balance, category tabs, item cards with their buy buttons, the purchase,
// item-info and wait popups), the free daily supply with its crates popup, and the daily challenge
// banner on the main panel. The in-game shop (LevelInventory.cs) has its cards and tabs made here too.
using System;
using UnityEngine;
using Buy = UIShopButton.EType;

namespace Host
{
	static partial class Scenes
	{
		static void MenuShop(SRC_MainMenu menu, GameObject main, GameObject store, GameObject popups)
		{
			GameObject info = MenuPopup(store, "ItemInfo", "");
			UILocalize title = Build.LocLabel(info, "Title");
			UILocalize desc = Build.LocLabel(info, "Description");
			MenuClose(info, "Close");
			GameObject[] panels = ShopPanels(store, e => Build.Add<SRC_StoreItem>(e.gameObject, s => { s.ShowPopUp = info; s.localTitle = title; s.localDesc = desc; }));

			GameObject purchase = MenuPopup(store, "PopUp Purchase", "");
			Build.Add<HudShop>(store, h =>
			{
				h.Credits_Amount_Label = Build.Label(store, "Coins");
				h.Jewels_Amount_Label = Build.Label(store, "Gems");
				h.labelStoreError = Build.Label(store, "StoreError");
				h.Consumables_Panel = Build.Add<UIDraggablePanel>(panels[0]);
				h.Upgrades_Panel = Build.Add<UIDraggablePanel>(panels[1]);
				h.Premiums_Panel = Build.Add<UIDraggablePanel>(panels[2]);
				h.GemsPack_Panel = Build.Add<UIDraggablePanel>(panels[3]);
				h.popupWaiting = MenuPopup(store, "Waiting", "Please wait...");
				h.m_PopUpPurchase = Build.Add<SRC_PopUpPurchase>(purchase, p =>
				{
					p.m_Text = Build.Label(purchase, "Message");
					p.m_CancelButton = MenuClose(purchase, "Cancel");
				});
				Build.Button<UIButtonOnClick>(purchase, "OK", b => { b.function = EUIButtonFunctions.StorePopUpPurchaseOk; b.parameter = purchase.name; });
			});
			ShopTabs(store, panels);
			MenuToggle(store, "Back", main, store);
			MenuBack(store, BackButtonManager_Menu.ButtonFunction.Store, main, purchase).guiPopUpFailScreen = menu.m_PopUpServerDown;

			// Today's challenge on the main panel.
			Build.Add<SRC_DailyChallenges_ShowMenu>(main, d => { d.dailyChallenge = Build.Label(main, "DailyChallenge"); d.mainMenu = true; });

			// The free daily supply: what a crate can hold (weights and quantities are scene data), and the crates popup.
			GameObject supply = Build.Go("FreeDailySupply", menu.gameObject);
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
					c.m_NameLabels[i] = Build.LocLabel(crate, "Name");
				}
			});
			MenuClose(crates, "Close");
		}

		// A shop's panels of cards by kind: consumables, upgrades, premiums, gem packs. The menu's
		// store (storeCard given: it finishes each card) also sells the premiums and the Navi bands
		// and describes its gem packs; the in-game shop's premiums panel is empty.
		static GameObject[] ShopPanels(GameObject shop, Action<UIShopElement> storeCard)
		{
			GameObject[] panels = Array.ConvertAll(new[] { "Consumables", "Upgrades", "Premiums", "Gems" }, n => Build.Go(n, shop));
			Action<int, string, EStoreElementType, Action<UIShopElement>> card = (panel, name, type, set) =>
			{
				UIShopElement e = ShopCard(panels[panel], name, type, set);
				if (storeCard != null) storeCard(e);
			};
			foreach (Consumable.EType t in Enum.GetValues(typeof(Consumable.EType)))
				card(0, t.ToString(), EStoreElementType.Consumable, e => e.m_ConsumableType = t);
			foreach (Upgrade.EType t in Enum.GetValues(typeof(Upgrade.EType)))
				card(1, t.ToString(), EStoreElementType.Upgrade, e => e.m_UpgradeType = t);
			if (storeCard != null)
			{
				foreach (Premium.EType t in Enum.GetValues(typeof(Premium.EType)))
					card(2, t.ToString(), EStoreElementType.Premium, e => e.m_PremiumType = t);
				foreach (Unlock.EType t in new[] { Unlock.EType.NaviBandLvl1, Unlock.EType.NaviBandLvl2, Unlock.EType.NaviBandLvl3, Unlock.EType.NaviBandLvl4, Unlock.EType.NaviBandLvl5 })
					card(2, t.ToString(), EStoreElementType.Unlock, e => e.m_UnlockType = t);
			}
			foreach (GemsPack.EType t in new[] { GemsPack.EType.gems10, GemsPack.EType.gems20, GemsPack.EType.gems50, GemsPack.EType.gems100, GemsPack.EType.gems1000 })
				card(3, t.ToString(), EStoreElementType.GemsPack, e =>
				{
					e.m_GemsPackType = t;
					if (storeCard == null) return;
					e.m_DescriptionText = Build.Label(e.gameObject, "Description");
					e.m_LocalizerKey = "StoreItem_GemsPack_Description";
				});
			return panels;
		}

		// A tab per panel ("01 Consumables"..): it shows its panel, turns its cards face up and refreshes the cards.
		static void ShopTabs(GameObject shop, GameObject[] panels)
		{
			for (int i = 0; i < panels.Length; i++)
			{
				GameObject panel = panels[i];
				GameObject tab = Build.Button<SRC_ShowAndHide>(shop, "0" + (i + 1) + " " + panel.name, s => { s.ShowItems = new[] { panel }; s.HideItems = Array.FindAll(panels, p => p != panel); }).gameObject;
				Build.Add<SRC_StoreReset>(tab, r => r.items = Array.ConvertAll(panel.GetComponentsInChildren<SRC_FlipItemStore>(true), f => f.gameObject));
				Build.Add<UIShopCategoryButton>(tab, c => c.m_Type = (EStoreElementType)(i < 2 ? i : i + 1));
			}
		}

		// A card: its quantity, its buy buttons (each with its price label: a gem pack's is bought with
		// money, the others' with coins or gems) and the flip.
		static UIShopElement ShopCard(GameObject panel, string name, EStoreElementType type, Action<UIShopElement> set)
		{
			GameObject go = Build.Go(name, panel);
			go.AddComponent<BoxCollider>();
			foreach (Buy b in type == EStoreElementType.GemsPack ? new[] { Buy.BuyWithMoney } : new[] { Buy.BuyWithCredits, Buy.BuyWithJewels })
				Build.Add<UILabel>(Build.Button<UIShopButton>(go, b == Buy.BuyWithCredits ? "BuyCoins" : b == Buy.BuyWithJewels ? "BuyGems" : "Buy", x => x.m_Type = b).gameObject);
			UIShopElement e = Build.Add<UIShopElement>(go, x =>
			{
				x.m_Type = type; x.m_UpgradeLevel = new GameObject[0]; x.m_Quantity = Build.Label(go, "Quantity");
				set(x);
			});
			Build.Add<SRC_FlipItemStore>(go, f => { f.item = go; f.timeFlip = 0.5f; f.shopElementScript = e; });
			return e;
		}
	}
}
