using UnityEngine;


/// <summary>
/// Tally-screen tutorial pop-up that grants coins equal to the CreditMagnet credit price.
/// </summary>
public class SRC_PopUpTallyFTUEStore : MonoSingleton<SRC_PopUpTallyFTUEStore> {

	// labels
	public UILabel m_CoinsQuantityLabel = null;
	public UILocalize m_DescriptionLabel = null;
	
	// localize keys
	public string m_FTUE1_DescriptionLocalizerKey;
	public string m_FTUE2_DescriptionLocalizerKey;
	
	// private members
	private EFTUEStoreType m_eFTUEType ;
	public EFTUEStoreType FTUEType
	{
		get{return m_eFTUEType;}
		set{m_eFTUEType = value;}
	}
	
	private float		m_fCreditsToAdd;
	
	private void Start()
	{
		Debug.Log("gtrkjbrkjbgrktb**************************************");
		Consumable magnet = StoreManager.Instance.GetConsumable( Consumable.EType.CreditMagnet );
		// The amount is read once in Start, so a price change after that does not alter the grant
		// or the label.
		m_fCreditsToAdd = magnet.CreditPrice ;
				
		m_CoinsQuantityLabel.text = m_fCreditsToAdd.ToString() ;
		
		m_DescriptionLabel.key = m_FTUE1_DescriptionLocalizerKey;
		m_DescriptionLabel.Localize();
	}
	
	public void TutorialCanceled()
	{
		// Cancelling only hides the pop-up and re-enables the tally buttons. No coins are granted
		// and nothing is saved.
		gameObject.SetActive(false);
		
		// Enable all tally hud buttons
		TallyHudManager.Instance.EnableAllButtons (true);
	}
	
	public void TutorialAccepted()
	{

		SaveGameManager.Instance.PlayerSlot.IsUserNotFirstTime = true;
		
		gameObject.SetActive(false);
		
		SendAnalytics();
		
		// The coins are added before the analytics event, so the event reports the balance after
		// the grant.
		SaveGameManager.Instance.PlayerSlot.CreditsAmount += m_fCreditsToAdd;
		// Stored as the enum's integer value, so reordering EFTUEStoreType changes what saved
		// values mean.
		PlayerPrefs.SetInt("FTUEStore", (int)m_eFTUEType);
		
		
		if(RalletecMobileAnalyticsManager.getInstance())
		{
			RalletecMobileAnalyticsManager.getInstance().SendEvent("FTUE_Credit_Popup", "Accept", "Coins", m_fCreditsToAdd.ToString(), SaveGameManager.Instance.PlayerSlot.CreditsAmount.ToString());
			
		}
		
		// go to the main menu
		UIButtonManager.Instance.OnClick(EUIButtonFunctions.LoadLevel,"menu");
	}
	
	void SendAnalytics()
	{
		// Analytics are not sent here: the popup is part of the first-time flow,
		// so they are sent only when the user presses the Tally button.
	}
	
	public	void 	update()
	{
		Debug.Log("In FTUE Update");
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("menu");
			SaveGameManager.Instance.PlayerSlot.IsUserNotFirstTime = true;
		}
	}
}
