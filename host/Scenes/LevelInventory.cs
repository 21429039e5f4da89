// The level HUD's inventory: its button (SRC_Inventory pauses and opens it), the consumables
// (HudInventory, UIConsumableElement) with their counts, the running power-ups' marks and effects
// (PlayerConsumablesManager), and the in-game shop (HudInGameShop) opened from the inventory.
using System;
using UnityEngine;
using Buy = UIShopButton.EType;

namespace Host
{
	static partial class Scenes
	{
		static void LevelInventory(GameObject ui, HudManager h)
		{
			GameObject hud = h.guiHud;
			PlayerConsumablesManager pcm = GameObject.Find("GameLogic").GetComponent<PlayerConsumablesManager>();
			if (h.guiCreditMagnet == null) h.guiCreditMagnet = Build.Label(hud, "CreditMagnetOn", "Magnet").gameObject;
			if (h.guiRangerShield == null) h.guiRangerShield = Build.Label(hud, "ShieldOn", "Shield").gameObject;
			if (h.guiRangerWings == null) h.guiRangerWings = Build.Label(hud, "WingsOn", "Wings").gameObject;
			foreach (GameObject g in new[] { h.guiCreditMagnet, h.guiRangerShield, h.guiRangerWings }) g.SetActive(false);
			if (pcm.fxCreditMagnet == null) pcm.fxCreditMagnet = Build.Go("FxCreditMagnet", pcm.gameObject, false);
			if (pcm.fxRangerShield == null) pcm.fxRangerShield = Build.Go("FxRangerShield", pcm.gameObject, false);
			if (pcm.fxRangerWings == null) pcm.fxRangerWings = Build.Go("FxRangerWings", pcm.gameObject, false);
			if (s_Male.transform.Find("Magnet") == null) Engine.Prefab("HeroMagnet", _ => { HeroMagnet(s_Male); HeroMagnet(s_Female); });
			if (pcm.fxFxBurst == null) pcm.fxFxBurst = Build.Add<ParticleSystem>(Build.Go("FxBurst", pcm.gameObject)).gameObject;

			// The inventory: a button per consumable (HudInventory turns on those owned) with its count.
			GameObject inv = Build.Go("Inventory", ui, false);
			HudInventory hi = Build.Add<HudInventory>(inv);
			Func<Consumable.EType, UILabel> item = t => Build.Label(Build.Button<UIConsumableElement>(inv, t.ToString(), e => e.m_Type = t).gameObject, "Count");
			hi.Consumable_CreditMagnet_1 = item(Consumable.EType.CreditMagnet);
			hi.Consumable_Fenix_Shield = item(Consumable.EType.FenixShield);
			hi.Consumable_Fenix_Wings = item(Consumable.EType.FenixWings);
			hi.Consumable_Health_Gel = item(Consumable.EType.HealthGel);
			hi.Consumable_Psych_Gel = item(Consumable.EType.PsychGel);
			Animation store = Build.Add<Animation>(Build.Button<UIShopInGameButton>(inv, "Store").gameObject, a => a.AddClip(new AnimationClip("HUD_But_Store", 0.3f)));
			SRC_Inventory button = Build.Button<SRC_Inventory>(hud, "InventoryButton", s =>
			{
				s.inventory = inv; s.pauseButton = h.pauseButton; s.distanceBox = h.distanceLabel.gameObject; s.coinsBox = h.coinLabel.gameObject;
				s.animInventory = Build.Add<Animation>(s.gameObject, a => a.AddClip(new AnimationClip("HUD_But_Inventory", 0.3f)));
				s.animStore = store;
			});
			h.inventoryButton = button.gameObject;
			InGameShop(ui, h);
		}

		// The hero's magnet reach: a wide trigger the magnet switches on; it picks up what it meets.
		static void HeroMagnet(GameObject hero)
		{
			GameObject m = Build.Go("Magnet", hero);
			m.tag = "ConsumableMagnetCollider";
			Build.Add<BoxCollider>(m, c => { c.isTrigger = true; c.center = new Vector3(0f, 1f, 0f); c.size = new Vector3(6f, 3f, 4f); c.enabled = false; });
			Build.Add<PlayerTriggerHandler>(m, t => t.m_TriggerId = 1);
		}

		// The in-game shop: balance, a tab and a panel of cards per kind, the bought/can't-buy popup, back.
		static void InGameShop(GameObject ui, HudManager h)
		{
			GameObject shop = h.guiInGameShop = Build.Go("InGameShop", ui, false);
			GameObject[] panels = Array.ConvertAll(new[] { "Consumables", "Upgrades", "Premiums", "Gems" }, n => Build.Go(n, shop));
			foreach (Consumable.EType t in Enum.GetValues(typeof(Consumable.EType)))
				ShopCard(panels[0], t.ToString(), EStoreElementType.Consumable, e => e.m_ConsumableType = t, new[] { Buy.BuyWithCredits, Buy.BuyWithJewels });
			foreach (Upgrade.EType t in Enum.GetValues(typeof(Upgrade.EType)))
				ShopCard(panels[1], t.ToString(), EStoreElementType.Upgrade, e => e.m_UpgradeType = t, new[] { Buy.BuyWithCredits, Buy.BuyWithJewels });
			foreach (GemsPack.EType t in new[] { GemsPack.EType.gems10, GemsPack.EType.gems20, GemsPack.EType.gems50, GemsPack.EType.gems100, GemsPack.EType.gems1000 })
				ShopCard(panels[3], t.ToString(), EStoreElementType.GemsPack, e => e.m_GemsPackType = t, new[] { Buy.BuyWithMoney });
			GameObject purchase = Build.Go("PopUp Purchase", shop, false);
			Build.Add<HudInGameShop>(shop, s =>
			{
				s.Credits_Amount_Label = Build.Label(shop, "Coins");
				s.Jewels_Amount_Label = Build.Label(shop, "Gems");
				s.Consumables_Panel = Build.Add<UIDraggablePanel>(panels[0]);
				s.Upgrades_Panel = Build.Add<UIDraggablePanel>(panels[1]);
				s.Premiums_Panel = Build.Add<UIDraggablePanel>(panels[2]);
				s.GemsPack_Panel = Build.Add<UIDraggablePanel>(panels[3]);
				s.popupWaiting = Build.Go("Waiting", shop, false);
				s.popupPurchse = s.popupFailed = purchase;
				s.m_PopUpPurchase = Build.Add<SRC_PopUpPurchase>(purchase, p => { p.m_Text = Build.Label(purchase, "Message"); p.m_CancelButton = ShopClose(purchase, "Cancel"); });
			});
			Build.Button<UIButtonOnClick>(purchase, "OK", b => { b.function = EUIButtonFunctions.Close; b.parameter = purchase.name; });
			string[] tabs = { "01 Consumables", "02 Upgrades", "03 Premiums", "04 Gems" };
			for (int i = 0; i < panels.Length; i++)
			{
				GameObject panel = panels[i];
				GameObject tab = Build.Button<SRC_ShowAndHide>(shop, tabs[i], s => { s.ShowItems = new[] { panel }; s.HideItems = Array.FindAll(panels, p => p != panel); }).gameObject;
				Build.Add<SRC_StoreReset>(tab, r => r.items = Array.ConvertAll(panel.GetComponentsInChildren<SRC_FlipItemStore>(true), f => f.gameObject));
				Build.Add<UIShopCategoryButton>(tab, c => c.m_Type = (EStoreElementType)(i < 2 ? i : i + 1));
			}
			Build.Button<UIShopInGameBackButton>(shop, "Back");
		}
	}
}
