// The level HUD's inventory: its button (SRC_Inventory pauses and opens it), the consumables
// (HudInventory, UIConsumableElement) with their counts, the running power-ups' marks and effects
// (PlayerConsumablesManager), and the in-game shop (HudInGameShop) opened from the inventory.
using System;
using UnityEngine;

namespace Host
{
	static partial class Scenes
	{
		static void LevelInventory(GameObject ui, HudManager h)
		{
			GameObject hud = h.guiHud;
			PlayerConsumablesManager pcm = GameObject.Find("GameLogic").GetComponent<PlayerConsumablesManager>();
			h.guiCreditMagnet = Build.Label(hud, "CreditMagnetOn", "Magnet").gameObject;
			h.guiRangerShield = Build.Label(hud, "ShieldOn", "Shield").gameObject;
			h.guiRangerWings = Build.Label(hud, "WingsOn", "Wings").gameObject;
			foreach (GameObject g in new[] { h.guiCreditMagnet, h.guiRangerShield, h.guiRangerWings }) g.SetActive(false);
			pcm.fxCreditMagnet = Build.Go("FxCreditMagnet", pcm.gameObject, false);
			pcm.fxRangerShield = Build.Go("FxRangerShield", pcm.gameObject, false);
			pcm.fxRangerWings = Build.Go("FxRangerWings", pcm.gameObject, false);
			pcm.fxFxBurst = Build.Add<ParticleSystem>(Build.Go("FxBurst", pcm.gameObject)).gameObject;

			// The inventory: a button per consumable (HudInventory turns on those owned) with its count.
			GameObject inv = Build.Go("Inventory", ui, false);
			HudInventory hi = Build.Add<HudInventory>(inv);
			Func<Consumable.EType, UILabel> item = t => Build.Label(Build.Button<UIConsumableElement>(inv, t.ToString(), e => e.m_Type = t).gameObject, "Count");
			hi.Consumable_CreditMagnet_1 = item(Consumable.EType.CreditMagnet);
			hi.Consumable_Fenix_Shield = item(Consumable.EType.FenixShield);
			hi.Consumable_Fenix_Wings = item(Consumable.EType.FenixWings);
			hi.Consumable_Health_Gel = item(Consumable.EType.HealthGel);
			hi.Consumable_Psych_Gel = item(Consumable.EType.PsychGel);
			Animation store = Build.Clips(Build.Button<UIShopInGameButton>(inv, "Store").gameObject, 0.3f, "HUD_But_Store");
			SRC_Inventory button = Build.Button<SRC_Inventory>(hud, "InventoryButton", s =>
			{
				s.inventory = inv; s.pauseButton = h.pauseButton; s.distanceBox = h.distanceLabel.gameObject;
				s.animInventory = Build.Clips(s.gameObject, 0.3f, "HUD_But_Inventory");
				s.animStore = store;
			});
			h.inventoryButton = button.gameObject;
			InGameShop(ui, h);
		}

		// The hero's magnet reach (made with the hero's prefab): a wide trigger the magnet switches on;
		// it picks up what it meets.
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
			GameObject[] panels = ShopPanels(shop, null);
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
				s.m_PopUpPurchase = Build.Add<SRC_PopUpPurchase>(purchase, p => { p.m_Text = Build.Label(purchase, "Message"); p.m_CancelButton = MenuClose(purchase, "Cancel"); });
			});
			MenuClose(purchase, "OK");
			ShopTabs(shop, panels);
			Build.Button<UIShopInGameBackButton>(shop, "Back");
		}
	}
}
