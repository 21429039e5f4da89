/*
 * Drives the main menu scene. On Start it picks which top-level panel to show: the story panel
 * when returning from the tally screen, character selection for a player whose slot is not yet
 * marked as returning, and the main menu otherwise. It then refreshes the ranger name, rank, gated
 * menu buttons, marathon buttons and store discount badge from the save slot. It also loads the
 * SoundFX cookery book that other menu scripts reach through SoundFXCookeryBook, starts the date
 * request and a delayed daily-features check, and plays the menu music. The purchase popups all
 * reuse one popup object by swapping the localization key of its Description child.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SRC_MainMenu : MonoSingleton<SRC_MainMenu>
{
	// =====================================================================
	// Static members

	static bool ftue = false;

	// =====================================================================
	// Public members

	public UILabel			nickNameLabel;
	public UILocalize		rankLabel;

	// =====================================================================
	// Properties

	public CookeryBook SoundFXCookeryBook { get { return m_SoundFXCookeryBook; } }
	/// <summary>
	/// Changes only when m_PopUpWaiting is assigned, so it stays false in scenes without a wait
	/// popup.
	/// </summary>
	public bool IsWaitPopUpShown { get { return m_bShowWaitPopUp;} }

	// =====================================================================
	// Public methods

	public IEnumerator ClickButtonDelayed() {
		// The half-second wait lets the story panel that Start has just activated be in place
		// before the search, because GameObject.Find only returns active objects.
		yield return new WaitForSeconds(0.5f);
		// Maps the last unlocked level onto one of four buttons named "01" to "04". For example, 6
		// gives 6 % 4 = 2, then 3, so "03 Button Lvl"; 4 gives 0, then 1, so "01 Button Lvl".
		int lastLevel = (int)SaveGameManager.Instance.PlayerSlot.LastLevelUnlocked;
		lastLevel %= 4;
		lastLevel++;
		string btnName = "0" + lastLevel + " Button Lvl";
		Debug.Log(btnName);
		// The button object must have a child named Normal that carries the collider and the
		// show/hide and level-brief components used below.
		GameObject btn = GameObject.Find(btnName).transform.FindChild("Normal").gameObject;
		// Acts only while the button's collider is enabled, meaning the level is clickable; it
		// then simulates a click and a press to open that level's brief.
		if ( btn.GetComponent<BoxCollider>().enabled == true ) {
			btn.GetComponent<SRC_ShowAndHide>().OnClick();
			btn.GetComponent<SRC_LevelBrief>().OnPress();
		}
	}

	// =====================================================================
	// Private members

	private CookeryBook			m_SoundFXCookeryBook;
	/// <summary>
	/// Cached from the profile in UpdateRangerInfo and read by SetRankText, so it must be set
	/// before the label is localized.
	/// </summary>
	private ERangerRanks		m_eCurrentRank;
	public GameObject			mainMenu;
	public GameObject			storyMode;
	public GameObject			charSelection;
	public GameObject			endlessMode;
	public GameObject			rangerHQ;
	public GameObject			store;
	public GameObject			configuration;
	public GameObject			facebook;
	public GameObject			endlessModePanel;
	public GameObject			rangerHQPanel;
	public GameObject			storePanel;
	public GameObject			gameCenterBtn;
	public GameObject			exitGameBtn;
	public UIMenuMarathonButton	MarathonLvl1;
	public UIMenuMarathonButton	MarathonLvl2;
	public UIMenuMarathonButton	MarathonLvl3;
	public UIMenuMarathonButton	MarathonLvl4;
	public UIMenuMarathonButton	MarathonLvl5;
	private Rect	addMobArea = new Rect(0, 0, 50, 50);
    public GameObject m_StoreDiscountNotification;

	public GameObject m_PopUpServerDown;
	public GameObject m_PopUpWaiting;
	private VservPlugin vservPlugin;

	/// <summary>
	/// Backing flag for IsWaitPopUpShown, toggled by ShowWaitPopup and HideWaitPopup.
	/// </summary>
	private bool m_bShowWaitPopUp;

	void Start()
	{   
		// Ads are requested only once the AdMob script reports that it has been initialized.
		if (AdMobManagerScript.m_initialized)
		{
			AdMobManager.showAds();
		}
		
		exitGameBtn.SetActive(true);

		// PlayerPrefs.GetInt returns 0 when the key is missing. The flag is reset right away, so
		// later loads of the menu take the normal path unless the tally screen sets it again.
		fromTally = PlayerPrefs.GetInt( "FromTally" );
		PlayerPrefs.SetInt( "FromTally", 0 ); //Reset

		// First of all update Ranger scenes state.
		if ( fromTally == 1 ) {
			// Coming back from the tally screen: only the story panel stays active, and the
			// delayed coroutine then reopens the brief of the last unlocked level.
			NGUITools.SetActive(mainMenu, false);
			NGUITools.SetActive(storyMode, true);
			NGUITools.SetActive(charSelection, false);
			NGUITools.SetActive(endlessMode, false);
			NGUITools.SetActive(rangerHQ, false);
			NGUITools.SetActive(store, false);
			NGUITools.SetActive(configuration, false);
			NGUITools.SetActive(facebook, false);
			StartCoroutine( ClickButtonDelayed() );
		}
		else {
			// A slot not yet marked as returning goes to character selection. Otherwise the main
			// menu is shown and the static ftue flag is raised.
			if (SaveGameManager.Instance.PlayerSlot.IsUserNotFirstTime == false)
			{
				NGUITools.SetActive(mainMenu, false);
				NGUITools.SetActive(charSelection, true);
			}
			else
			{
				NGUITools.SetActive(mainMenu, true);
				NGUITools.SetActive(charSelection, false);
				ftue = true;
			}
			// Only this branch saves and flushes before the remaining panels are hidden. The tally
			// branch relies on the Save call after UpdateRangerInfo.
			SaveGameManager.Instance.Save();
			SaveGameManager.Instance.Flush();
			NGUITools.SetActive(storyMode, false);
			NGUITools.SetActive(endlessMode, false);
			NGUITools.SetActive(rangerHQ, false);
			NGUITools.SetActive(store, false);
			NGUITools.SetActive(configuration, false);
			NGUITools.SetActive(facebook, false);
		}

		// Then update rest of the UI & the ranger info itself
		UpdateRangerInfo();
		// Saves after the rank and name refresh, then dumps the slot's state.
		SaveGameManager.Instance.Save();
		SaveGameManager.Instance.PlayerSlot.Dump();

		UpdateStoreDiscountCountLabel( m_StoreDiscountNotification );

		// Initialize must run before GetBook. A missing SoundFX book only logs a warning, but
		// SRC_MoreGames.OnClick dereferences it without a check.
		CookeryLibrary.Instance.Initialize();
		m_SoundFXCookeryBook = CookeryLibrary.Instance.GetBook("SoundFX");

		if( m_SoundFXCookeryBook == null )
		{
			Debug.LogWarning( "SoundFX Cookerybook is missing on the menu!" );
		}

		// Make sure we have datetime from internet
		StartCoroutine( DateTimeManager.Instance.InitializeRequestForDateTime() );

		// Make sure time was updated
		StartCoroutine( CheckDailyFeatures() );

		//Start playing the menu music
		MenuMusic.Instance.PlayMusic();
		
		string apikey = null;


		apikey = "YOUR_VSERV_ZONE_ID";
		
		// The plugin is created once per component and reused. Each Start requests one
		// interstitial ad without caching the next.
		if (null == vservPlugin)
		{
			vservPlugin = new VservPlugin();
		}
		
		vservPlugin.SetCacheNextAd(false);
		vservPlugin.SetShowAt("in");
		vservPlugin.DisplayAd(apikey, "interstitial");

	}

	public IEnumerator CheckDailyFeatures() {
		// Waits the date manager's timeout so the date request started in Start has time to
		// complete before the daily checks run.
		yield return new WaitForSeconds( DateTimeManager.Instance.CheckDateTimeOut );
		// Currently dailys are checked by main menu
		DailyChallengesManager.Instance.InitializeDailyChallenge( false );

		// The supply manager is initialized before its daily check runs.
		MonoSingleton<FreeDailySupplyManager>.Instance.Initialize();
		MonoSingleton<FreeDailySupplyManager>.Instance.CheckForDailySupplies( false );

		SaveGameManager.Instance.CheckForGemInSecretLevels( false );
		// Update the date manager "last played" state
		SaveGameManager.Instance.UpdateLastPlayingDate();
	}

	public void ShowWaitPopup()
	{
		// Without an assigned wait popup, both the flag and the popup stay untouched.
		if( m_PopUpWaiting != null )
		{
			m_bShowWaitPopUp = true;
			m_PopUpWaiting.SetActive( true );
			Debug.Log( "ShowWaitPopup showed!" );
		}
	}

	public void HideWaitPopup()
	{
		if( m_PopUpWaiting != null )
		{
			m_bShowWaitPopUp = false;
			m_PopUpWaiting.SetActive( false );
			Debug.Log( "ShowWaitPopup hidden" );
		}
	}

	public void ShowBuyFailPopUp(StorePurchase.PurchaseResult eResult)
	{
		if( m_PopUpServerDown != null )
		{
			m_PopUpServerDown.SetActive( true );
			// Every UILocalize under the shared popup is scanned. The child named Description gets
			// a new key and Localize refreshes its text; the child named Title is shown only for
			// this server-down case.
			UILocalize[] childs = m_PopUpServerDown.GetComponentsInChildren<UILocalize> ();
			foreach(UILocalize child in childs) {
				if(child.gameObject.name == "Description") {
					child.key = "PopUp_Title_ServerDown";
					child.Localize();
				}
				if(child.gameObject.name == "Title") {
					child.gameObject.SetActive(true);
				}
			}
			Debug.Log( "ShowBuyFailPopUp displayed: Server is down, retry later!" );
		}
	}
	
	/// <summary>
	/// Uses the same shared popup as the failure case, but hides Title and shows the
	/// purchase-success text.
	/// </summary>
	public void ShowBuySucessPopUp(StorePurchase.PurchaseResult eResult)
	{
		if( m_PopUpServerDown != null )
		{
			m_PopUpServerDown.SetActive( true );
			UILocalize[] childs = m_PopUpServerDown.GetComponentsInChildren<UILocalize> ();
			foreach(UILocalize child in childs) {
				if(child.gameObject.name == "Description") {
					child.key = "PopUp_Title_PurchaseSucess";
					child.Localize();
				}
				if(child.gameObject.name == "Title") {
					child.gameObject.SetActive(false);
				}
			}
			Debug.Log( "ENABLE_CARRIER: Please enable Mobile Network to access." );
		}
	}

	/// <summary>
	/// Shared popup with the already-bought text and no title.
	/// </summary>
	public void ShowAlreadyBoughtPopUp()
	{
		if( m_PopUpServerDown != null )
		{
			m_PopUpServerDown.SetActive( true );
			UILocalize[] childs = m_PopUpServerDown.GetComponentsInChildren<UILocalize> ();
			foreach(UILocalize child in childs) {
				if(child.gameObject.name == "Description") {
					child.key = "StorePack_Already_Bought";
					child.Localize();
				}
				if(child.gameObject.name == "Title") {
					child.gameObject.SetActive(false);
				}
			}
			Debug.Log( "ShowAlreadyBoughtPopUp displayed: You already bought this item" );
		}
	}

	/// <summary>
	/// Shared popup asking the player to enable the mobile network, with no title.
	/// </summary>
	public void ShowNetworkCarrierNetworkPopUp()
	{
		if( m_PopUpServerDown != null )
		{
			m_PopUpServerDown.SetActive( true );
			UILocalize[] childs = m_PopUpServerDown.GetComponentsInChildren<UILocalize> ();
			foreach(UILocalize child in childs) {
				if(child.gameObject.name == "Description") {
					child.key = "ENABLE_CARRIER";
					child.Localize();
				}
				if(child.gameObject.name == "Title") {
					child.gameObject.SetActive(false);
				}
			}
			Debug.Log( "ENABLE_CARRIER: Please enable Mobile Network to access." );
		}
	}

	void SetRankText()
	{
		// A rank not listed here keeps the previous key, so Localize shows the earlier rank text
		// again.
		switch (m_eCurrentRank)
		{
			case ERangerRanks.eRecruit :
				rankLabel.key = "Avatar_Title_Rank_Recluit";
				break;
			case ERangerRanks.eCadet :
				rankLabel.key = "Avatar_Title_Rank_Cadet";
				break;
			case ERangerRanks.eRanger1 :
				rankLabel.key = "Avatar_Title_Rank_Ranger1stClass";
				break;
			case ERangerRanks.eSergeant :
				rankLabel.key = "Avatar_Title_Rank_Sergeant";
				break;
			case ERangerRanks.eLieutenant :
				rankLabel.key = "Avatar_Title_Rank_Lieutenant";
				break;
			case ERangerRanks.eCaptain :
				rankLabel.key = "Avatar_Title_Rank_Captain";
				break;
			case ERangerRanks.eColonel :
				rankLabel.key = "Avatar_Title_Rank_Colonel";
				break;
			case ERangerRanks.eGeneral :
				rankLabel.key = "Avatar_Title_Rank_General";
				break;
			case ERangerRanks.ePrimeCommander :
				rankLabel.key = "Avatar_Title_Rank_PrimeCommander";
				break;
		}
		
		rankLabel.Localize();
	}

	/// <summary>
	/// Reads the current save slot, caches the rank, then updates the labels and button states that
	/// depend on it.
	/// </summary>
	public void UpdateRangerInfo()
	{
		// update the ranger info assuming current character is valid.
		PlayerProfile player = SaveGameManager.Instance.PlayerSlot;
		m_eCurrentRank = player.Rank;
		nickNameLabel.text = player.Name;

		SetRankText();

		CheckMenuOptions();
		CheckMarathonButtons();
		
	}

	private void CheckMarathonButtons()
	{
		// Each of the five marathon buttons is optional, and unassigned ones are skipped.
		if( MarathonLvl1 != null ) {
			MarathonLvl1.CheckStatus();
		}
		
		if( MarathonLvl2 != null ) {
			MarathonLvl2.CheckStatus();
		}
		
		if( MarathonLvl3 != null ) {
			MarathonLvl3.CheckStatus();
		}
		
		if( MarathonLvl4 != null ) {
			MarathonLvl4.CheckStatus();
		}
		
		if( MarathonLvl5 != null ) {
			MarathonLvl5.CheckStatus();
		}
	}

	private void CheckMenuOptions()
	{
		// Endless mode and Ranger HQ are enabled only when a ranger exists, and the store only
		// when a profile exists. Toggling the collider turns input on or off, and UpdateColor
		// matches the button's look. A panel without a BoxCollider is left unchanged.
		BoxCollider box = endlessModePanel.GetComponent<BoxCollider>();
		if( SaveGameManager.Instance.DoesRangerExist() )       
		{
			if( box )
			{
				box.enabled = true;
				endlessModePanel.GetComponent<UIButton>().UpdateColor(true, true);
			}
		}
		else               
		{
			if( box )
			{
				box.enabled = false;
				endlessModePanel.GetComponent<UIButton>().UpdateColor(false, true);
			}
		}
		
		box = rangerHQPanel.GetComponent<BoxCollider>();
		if( SaveGameManager.Instance.DoesRangerExist() )       
		{
			if( box )
			{
				box.enabled = true;
				rangerHQPanel.GetComponent<UIButton>().UpdateColor(true, true);
			}
		}
		else               
		{
			if( box )
			{
				box.enabled = false;
				rangerHQPanel.GetComponent<UIButton>().UpdateColor(false, true);
			}
		}
		
		box = storePanel.GetComponent<BoxCollider>();
		if( SaveGameManager.Instance.DoesProfileExist() )       
		{
			if( box )
			{
				box.enabled = true;
				storePanel.GetComponent<UIButton>().UpdateColor(true, true);
			}
		}
		else               
		{
			if( box )
			{
				box.enabled = false;
				storePanel.GetComponent<UIButton>().UpdateColor(false, true);
			}
		}
	}

	private void UpdateStoreDiscountCountLabel( GameObject notification )
	{
		// Adds up discounted items across five store categories. For example, 2 consumables and 1
		// gems pack give a badge of "3". A total of zero, or a badge with no UILabel, hides the
		// notification.
		int itemsOnDiscount = 0;
		itemsOnDiscount += MonoSingleton<StoreManager>.Instance.GetItemsOnDiscount( EStoreElementType.Consumable );
		itemsOnDiscount += MonoSingleton<StoreManager>.Instance.GetItemsOnDiscount( EStoreElementType.Upgrade );
		itemsOnDiscount += MonoSingleton<StoreManager>.Instance.GetItemsOnDiscount( EStoreElementType.Premium );
		itemsOnDiscount += MonoSingleton<StoreManager>.Instance.GetItemsOnDiscount( EStoreElementType.Unlock );
		itemsOnDiscount += MonoSingleton<StoreManager>.Instance.GetItemsOnDiscount( EStoreElementType.GemsPack );

		if( notification != null )
		{
			if( itemsOnDiscount > 0 )
			{
				NGUITools.SetActive( notification, true );
				UILabel textLabel = notification.GetComponentInChildren<UILabel>();
				if( textLabel != null )
				{
					textLabel.text = itemsOnDiscount.ToString();
				}
				else
				{
					NGUITools.SetActive( notification, false );
				}
			}
			else
			{
				NGUITools.SetActive( notification, false );
			}
		}
	}

	/// <summary>
	/// Set from PlayerPrefs in Start; a value of 1 means the player came from the tally screen.
	/// </summary>
	private int fromTally;
	private EFTUEStoreType m_eStoreFTUE;
	public IEnumerator StartFTUEStore()
	{
		// After half a second, searches the active main menu buttons for the Store type and clicks
		// it. If several match, the last one found is used.
		yield return new WaitForSeconds( 0.5f );
		UIMainMenuButton[] buttons = FindObjectsOfType (typeof(UIMainMenuButton)) as UIMainMenuButton[];
		GameObject storeBtn = null;
		foreach( UIMainMenuButton button in buttons  ) {
			if( button.m_eType == UIMainMenuButton.EType.Store ) {
				storeBtn = button.gameObject;
			}
		}
		
		if( storeBtn != null ) {
			storeBtn.GetComponent<UIMainMenuButton>().OnClick();
		}
	}
}
