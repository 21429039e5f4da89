/*
 * Starts a story level from a level-select button. OnClick stores the static chosen chapter in
 * player prefs and maps the chapter and this button's level number to a save-slot enum and a scene
 * name. It then plays the menu sound, records the last level played, loads the scene and reports
 * an analytics event. ShowBuyPopUp fills a purchase pop-up for an unlock item with its prices,
 * enables each currency's buy button only when the player can afford it, and makes the pop-up the
 * visible menu.
 */
using UnityEngine;

public class SRC_LevelSectionLoadLevel : MonoBehaviour
{
    /// <summary>
    /// Per-button level index within a chapter, checked against 1 to 4 in OnClick.
    /// </summary>
    public int level;
    /// <summary>
    /// Static, so one chapter choice is shared by all buttons of this type and is also read by the
    /// level brief.
    /// </summary>
    public static int selectedChapter;

    /// <summary>
    /// Pop-up filled and shown by ShowBuyPopUp.
    /// </summary>
    public SRC_PopUpMarathonUnlocked m_BuyPopUp;

    void OnClick()
    {
		// Set only for the fourth entry of a chapter.
		bool bMarathonLevelSelected = false;
		
        // The chapter is saved before any branch runs, so it is stored even when no level matches.
        PlayerPrefs.SetInt("SelectedChapter", selectedChapter);

        // Each chapter has four entries with one pattern: levels 1 and 2 load the L1 and L2
        // scenes, level 3 loads the LBonus1 scene and level 4 loads the L3 scene. For example,
        // chapter 1, level 3 records eChapter1Level3 and loads the scene ending in LBonus1. A pair
        // outside chapters 1 to 5 or levels 1 to 4 matches no branch, and nothing loads.
        if (selectedChapter == 1 && level == 1)
        {
			MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.eMenuPlayLevelAudio);

                // Recorded before LoadLevel is called, so the save slot already names this level
                // when loading begins.
                SaveGameManager.Instance.PlayerSlot.LastLevelPlayed = ELevels.eChapter1Level1;
                UIButtonManager.Instance.LoadLevel("NovaPrime_Ranger_L1");
        }

        if (selectedChapter == 1 && level == 2)
        {
			MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.eMenuPlayLevelAudio);

                SaveGameManager.Instance.PlayerSlot.LastLevelPlayed = ELevels.eChapter1Level2;
                UIButtonManager.Instance.LoadLevel("NovaPrime_Ranger_L2");
        }

        if (selectedChapter == 1 && level == 3)
        {
			MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.eMenuPlayLevelAudio);

                SaveGameManager.Instance.PlayerSlot.LastLevelPlayed = ELevels.eChapter1Level3;
                UIButtonManager.Instance.LoadLevel("NovaPrime_Ranger_LBonus1");
        }

        // The fourth entry is the only one that sets the flag, and it loads the L3 scene rather
        // than an L4 one.
        if (selectedChapter == 1 && level == 4)
        {
			MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.eMenuPlayLevelAudio);

				bMarathonLevelSelected = true;
                SaveGameManager.Instance.PlayerSlot.LastLevelPlayed = ELevels.eChapter1Level4;
                UIButtonManager.Instance.LoadLevel("NovaPrime_Ranger_L3");
        }

        // Chapter 2 repeats the chapter 1 mapping with its own scene prefix and enum values.
        if (selectedChapter == 2 && level == 1)
        {
			MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.eMenuPlayLevelAudio);

                SaveGameManager.Instance.PlayerSlot.LastLevelPlayed = ELevels.eChapter2Level1;
                UIButtonManager.Instance.LoadLevel("NovaPrime_City_L1");
        }

        if (selectedChapter == 2 && level == 2)
        {
			MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.eMenuPlayLevelAudio);

                SaveGameManager.Instance.PlayerSlot.LastLevelPlayed = ELevels.eChapter2Level2;
                UIButtonManager.Instance.LoadLevel("NovaPrime_City_L2");
        }

        if (selectedChapter == 2 && level == 3)
        {
			MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.eMenuPlayLevelAudio);

                SaveGameManager.Instance.PlayerSlot.LastLevelPlayed = ELevels.eChapter2Level3;
                UIButtonManager.Instance.LoadLevel("NovaPrime_City_LBonus1");
        }

        if (selectedChapter == 2 && level == 4)
        {
			MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.eMenuPlayLevelAudio);

				bMarathonLevelSelected = true;
                SaveGameManager.Instance.PlayerSlot.LastLevelPlayed = ELevels.eChapter2Level4;
                UIButtonManager.Instance.LoadLevel("NovaPrime_City_L3");
        }

        // Chapter 3 follows the same four-entry pattern.
        if (selectedChapter == 3 && level == 1)
        {
			MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.eMenuPlayLevelAudio);

                SaveGameManager.Instance.PlayerSlot.LastLevelPlayed = ELevels.eChapter3Level1;
                UIButtonManager.Instance.LoadLevel("Nova_Tangredi_L1");
        }

        if (selectedChapter == 3 && level == 2)
        {
			MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.eMenuPlayLevelAudio);

                SaveGameManager.Instance.PlayerSlot.LastLevelPlayed = ELevels.eChapter3Level2;
                UIButtonManager.Instance.LoadLevel("Nova_Tangredi_L2");
        }

        if (selectedChapter == 3 && level == 3)
        {
			MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.eMenuPlayLevelAudio);

                SaveGameManager.Instance.PlayerSlot.LastLevelPlayed = ELevels.eChapter3Level3;
                UIButtonManager.Instance.LoadLevel("Nova_Tangredi_LBonus1");
        }

        if (selectedChapter == 3 && level == 4)
        {
			MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.eMenuPlayLevelAudio);

				bMarathonLevelSelected = true;
                SaveGameManager.Instance.PlayerSlot.LastLevelPlayed = ELevels.eChapter3Level4;
                UIButtonManager.Instance.LoadLevel("Nova_Tangredi_L3");
        }

        // Chapter 4 follows the same pattern, again with the flag set only on level 4.
        if (selectedChapter == 4 && level == 1)
        {
			MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.eMenuPlayLevelAudio);

                SaveGameManager.Instance.PlayerSlot.LastLevelPlayed = ELevels.eChapter4Level1;
                UIButtonManager.Instance.LoadLevel("Iphitos_Wildland_L1");
        }

        if (selectedChapter == 4 && level == 2)
        {
			MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.eMenuPlayLevelAudio);

                SaveGameManager.Instance.PlayerSlot.LastLevelPlayed = ELevels.eChapter4Level2;
                UIButtonManager.Instance.LoadLevel("Iphitos_Wildland_L2");
        }

        if (selectedChapter == 4 && level == 3)
        {
			MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.eMenuPlayLevelAudio);

                SaveGameManager.Instance.PlayerSlot.LastLevelPlayed = ELevels.eChapter4Level3;
                UIButtonManager.Instance.LoadLevel("Iphitos_Wildland_LBonus1");
        }

        if (selectedChapter == 4 && level == 4)
        {
			MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.eMenuPlayLevelAudio);

				bMarathonLevelSelected = true;
                SaveGameManager.Instance.PlayerSlot.LastLevelPlayed = ELevels.eChapter4Level4;
                UIButtonManager.Instance.LoadLevel("Iphitos_Wildland_L3");
        }

        // Chapter 5 is the last chapter mapped here; a level number beyond 4 in any chapter loads
        // nothing.
        if (selectedChapter == 5 && level == 1)
        {
			MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.eMenuPlayLevelAudio);

                SaveGameManager.Instance.PlayerSlot.LastLevelPlayed = ELevels.eChapter5Level1;
                UIButtonManager.Instance.LoadLevel("Iphitos_lab_L1");
        }

        if (selectedChapter == 5 && level == 2)
        {
			MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.eMenuPlayLevelAudio);

                SaveGameManager.Instance.PlayerSlot.LastLevelPlayed = ELevels.eChapter5Level2;
                UIButtonManager.Instance.LoadLevel("Iphitos_lab_L2");
        }

        if (selectedChapter == 5 && level == 3)
        {
			MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.eMenuPlayLevelAudio);

                SaveGameManager.Instance.PlayerSlot.LastLevelPlayed = ELevels.eChapter5Level3;
                UIButtonManager.Instance.LoadLevel("Iphitos_lab_LBonus1");
        }

        if (selectedChapter == 5 && level == 4)
        {
			MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.eMenuPlayLevelAudio);

				bMarathonLevelSelected = true;
                SaveGameManager.Instance.PlayerSlot.LastLevelPlayed = ELevels.eChapter5Level4;
                UIButtonManager.Instance.LoadLevel("Iphitos_lab_L3");
        }

        // Sent whenever the chapter is nonzero, even if no branch matched; chapter 3, level 2
        // produces the label C_3_Mission_2. The analytics object is tested in a bool context
        // before use.
        if (RalletecMobileAnalyticsManager.getInstance() && selectedChapter != 0)
        {
            RalletecMobileAnalyticsManager.getInstance().SendEvent("Level_Play", "C_" + selectedChapter + "_Mission_" + level, null, null, null);
        }
    }


    /// <summary>
    /// Builds the purchase pop-up for one unlock type: it picks a title key, reads the item's jewel
    /// and credit prices from the store, and decides which buy buttons to enable against the
    /// player's balances before activating the pop-up.
    /// </summary>
    private void ShowBuyPopUp(Unlock.EType eUnlockType)
    {
        ///////////////////////
        // Jewel price setup //
        ///////////////////////

        PlayerProfile PlayerSlot = SaveGameManager.Instance.PlayerSlot;
        // Stays empty for any unlock type outside the five cases below, so the title key set later
        // is empty.
        string strChapterMissionID = string.Empty;

        switch (eUnlockType)
        {
        case Unlock.EType.NaviBandLvl1:
            strChapterMissionID = "StoreItem_Unlo_NaviBandLvl1_Title";
            break;

        case Unlock.EType.NaviBandLvl2:
            strChapterMissionID = "StoreItem_Unlo_NaviBandLvl2_Title";
            break;

        case Unlock.EType.NaviBandLvl3:
            strChapterMissionID = "StoreItem_Unlo_NaviBandLvl3_Title";
            break;

        case Unlock.EType.NaviBandLvl4:
            strChapterMissionID = "StoreItem_Unlo_NaviBandLvl4_Title";
            break;

        case Unlock.EType.NaviBandLvl5:
            strChapterMissionID = "StoreItem_Unlo_NaviBandLvl5_Title";
            break;

        }

        // The price setup below requires both the store entry and the pop-up reference.
        Unlock SelectedSpecialItem = MonoSingleton<StoreManager>.Instance.GetUnlock(eUnlockType);
        if (SelectedSpecialItem != null && m_BuyPopUp != null)
        {
            m_BuyPopUp.SetJewelsPriceLabel(SelectedSpecialItem.JewelPrice);
            m_BuyPopUp.SetCreditsPriceLabel(SelectedSpecialItem.CreditPrice);
            m_BuyPopUp.StoryCallerButton = this;

            // A currency is buyable only when its price is above zero and the balance covers it. A
            // price of 50 with 40 jewels leaves jewels disabled, and a price of 0 disables that
            // currency whatever the balance.
            bool bIsJewelBuyable = false;
            bool bIsCreditsBuyable = false;

            //<!-- Jewel Price -->//
            if (SelectedSpecialItem.JewelPrice > 0 && PlayerSlot.JewelsAmount >= SelectedSpecialItem.JewelPrice)
            {
                bIsJewelBuyable = true;
            }

            //<!-- Credits Price -->//
            if (SelectedSpecialItem.CreditPrice > 0 && PlayerSlot.CreditsAmount >= SelectedSpecialItem.CreditPrice)
            {
                bIsCreditsBuyable = true;
            }

            /////////////////////////////
            // END Jewel Price Buyable //
            /////////////////////////////
            m_BuyPopUp.EnableBuyButton(bIsJewelBuyable, bIsCreditsBuyable);
        }
        else if (m_BuyPopUp != null)
        {
            // No store item: both prices show 0 and both buttons are disabled, but the pop-up is
            // still titled and shown.
            m_BuyPopUp.SetJewelsPriceLabel(0f);
            m_BuyPopUp.SetCreditsPriceLabel(0f);
            m_BuyPopUp.EnableBuyButton(false, false);
            m_BuyPopUp.StoryCallerButton = this;
            Debug.LogWarning("SecretLevel:" + eUnlockType + "item not present in the Store or PopUp is null");
        }

        m_BuyPopUp.SetChapterTitle(strChapterMissionID);

        // Open the StoryChapterUnlockPopUp GameObject In Terms of Visual Rendering to Place on top of everything
        m_BuyPopUp.gameObject.SetActive(true);

        // The menu helper is optional; when present, it marks story mode as the current menu and
        // the store as the previous one.
        if (MenusGOHelper.Instance != null)
        {
            MenusGOHelper.Instance.CurrentMenu = MenusGOHelper.Instance.StoryModeMenu;
            MenusGOHelper.Instance.PreviousMenu = MenusGOHelper.Instance.StoreMenu;
        }
        ///////////////////////////////////////
        // END StoryChapter Purchase PopUP //
        /////////////////////////////////////
    }
}
