/*
 * Main menu button whose action depends on m_eType. Awake shows an interstitial when the ad script
 * has been initialized. Start records the scene time, and OnClick ignores clicks during the first
 * two seconds after it. EndlessMode sets the last level played and loads a fixed scene through
 * UIButtonManager. RangerHQ, Store and GameCenter swap panels through ShowItems and HideItems and
 * play the click sound, and RangerHQ and Store also send analytics events and request an
 * interstitial ad.
 */
using UnityEngine;


	public class UIMainMenuButton : MonoBehaviour
	{		
		#region Enums
		
		public enum EType
		{
			StoryMode = 0,
			EndlessMode,
			RangerHQ,
			Store,
			GameCenter
		};
		
		#endregion
		
		#region Attributes
		
		public EType			m_eType;
		public GameObject		m_playHavenAd;
        public GameObject[]     ShowItems;
        public GameObject[]     HideItems;
        private VservPlugin vservPlugin;
        /// <summary>
        /// Holds the seconds since level load when Start ran, used as the reference for the click
        /// guard.
        /// </summary>
        private float startTime = 0;
        #endregion
		
		#region MonoBehaviour Methods
        void Awake()
        {
            if(CharBoostScripts.m_initialized)
            {
                ChartBoostAndroid.showInterstitial("main_menu");
            }
        }
        public void Start()
        {
            startTime = Time.timeSinceLevelLoad;
        }
		public void OnClick()
		{

            float now = Time.timeSinceLevelLoad;
            Debug.Log("time diff = " + (now - startTime));
            // If Start ran at 0.5 s and the click comes at 2.3 s, the difference is 1.8, which is
            // under 2.0, so the click is dropped.
            if ((now - startTime) < 2.0f) // to prevent panel jumps
            {
                return;
            }
			switch(m_eType)
			{
                case EType.EndlessMode:
                    if(RalletecMobileAnalyticsManager.getInstance())
                        RalletecMobileAnalyticsManager.getInstance().SendEvent("Marathon_Play", "Chapter_1", null, null, null);
                    // Play a click sound, which resides in a cookbook on the main menu manager
                    MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.eMenuDefaultOnClickAudio);
					string sceneName = "Nova Prime_Renvilia_J";
                    // LastLevelPlayed is set on the profile before the shared LoadLevel path
                    // stores the scene in CurrentScene and switches to the loading scene.
                    SaveGameManager.Instance.PlayerSlot.LastLevelPlayed = ELevels.eMarathonChapter1;
                    UIButtonManager.Instance.OnClick(EUIButtonFunctions.LoadLevel,sceneName);
                break;

                case EType.RangerHQ:
                        ShowAndHideElements();
                        if(RalletecMobileAnalyticsManager.getInstance())
                            RalletecMobileAnalyticsManager.getInstance().SendEvent("Main_Menu", "Ranger_HQ", null, null, null);
            
                        // Play a click sound, which resides in a cookbook on the main menu manager
                        MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.eMenuDefaultOnClickAudio);
                        // Refreshes the ranger info shown in the HQ after its panels are
                        // activated.
                        MonoSingleton<HudRangerHQ>.Instance.UpdateRangerInfo();
                        string pub_id = null; 					// optional FIND THIS IN the V-Serv app Settings area under Your Info

                        pub_id="YOUR_VSERV_PUBLISHER_ID";
                        if(vservPlugin == null) 
                        {
                            vservPlugin = new VservPlugin();
                        }
                        vservPlugin.SetCacheNextAd(false);		
                        vservPlugin.SetShowAt("in");   
         
                        vservPlugin.DisplayAd(pub_id, "interstitial"); 
                        
                break;
    			case EType.Store:

                        // When the store is unavailable, no panels change and the server-down
                        // popup is shown if one is assigned. The ad request below still runs in
                        // both cases.
                        if(MonoSingleton<StoreManager>.Instance.IsStoreAvailable)
                        {
                            ShowAndHideElements();
                            
                            if(RalletecMobileAnalyticsManager.getInstance())
                                RalletecMobileAnalyticsManager.getInstance().SendEvent("Main_Menu", "Supplies", null, null, null);
                            
                            if(m_playHavenAd)
                                m_playHavenAd.SendMessage("RequestPlayHavenContent");
                            if(CharBoostScripts.m_initialized)
                            {
                                ChartBoostAndroid.showInterstitial("store");
                            }
                            // Play a click sound, which resides in a cookbook on the main menu manager
                            MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.eMenuDefaultOnClickAudio);
                            // The shop is initialized as the menu shop only after its panels are
                            // shown.
                            HudShopsManager.Instance.Initialize(HudShopsManager.EShopType.HudMenuShop);
                        }
                        else if(MonoSingleton<SRC_MainMenu>.Instance.m_PopUpServerDown != null)
                        {
                            MonoSingleton<SRC_MainMenu>.Instance.m_PopUpServerDown.SetActive(true);
                        }
                        string pub_id1 = null; 					// optional FIND THIS IN the V-Serv app Settings area under Your Info

                        pub_id1="YOUR_VSERV_PUBLISHER_ID";
                        if(vservPlugin == null) 
                        {
                            vservPlugin = new VservPlugin();
                        }
                        vservPlugin.SetCacheNextAd(false);		
                        vservPlugin.SetShowAt("in");   
         
                        vservPlugin.DisplayAd(pub_id1, "interstitial"); 
                break;


                case EType.GameCenter:

	            // GameCenter only swaps panels and plays the click sound.
	            ShowAndHideElements();
	                
				MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.eMenuDefaultOnClickAudio);
                break;
    		}
		}

	    private void ProcessAuthentication(bool success)
	    {
	        // Only logs whether authentication succeeded.
	        if (success)
	        {
	            Debug.Log("MainMenu::ProcessAuthentication> authenticated");
	        }
	        else
	        {
	            Debug.Log("MainMenu::ProcessAuthentication> fail");
	        }
	    }
        private void ShowAndHideElements()
        {
            // All ShowItems are activated before any HideItems are deactivated, so an object in
            // both lists ends up hidden.
            for(int i=0;i<ShowItems.Length;i++)
            {
                NGUITools.SetActive(ShowItems[i],true);
            }
            for(int i=0;i<HideItems.Length;i++)
            {
                NGUITools.SetActive(HideItems[i],false);
            }          
        }
		#endregion
	}
