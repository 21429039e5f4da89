using UnityEngine;

public class GetFreeCoins_Adcolony : MonoBehaviour
{
	public GameObject goErrorMessagePopup;
	public UILabel labelErrorMessageTitle;
	public UILabel labelErrorMessage;
	public UILabel labelCoinAmount;
	
	string zone_id = "YOUR_ADCOLONY_ZONE_ID"; // VC zone
    public static bool AdColonyActive = false;
    
    /// <summary>
    /// Setting the callback replaces any handler assigned before; only the last Start to run
    /// receives rewards.
    /// </summary>
    void Start()
    {
        AdColony.OnV4VCResult = V4VCFinished;
    }
    
    public void OnClick()
    {
        // The ad is shown only when the zone reports a reward video ready; the reward arrives
        // later in V4VCFinished.
        if( AdColony.IsV4VCAvailable(zone_id))
        {
            Debug.Log("Showing ad");
            AdColony.ShowV4VC(false, zone_id);
        }
        else
        {
            // When no video is available an error popup is shown, yet one gem is still added and
            // saved.
            labelErrorMessage.GetComponent<UILocalize>().key = "GetFreeCoinError";
            labelErrorMessageTitle.gameObject.SetActive(false);
            goErrorMessagePopup.SetActive(true);
            Debug.Log("Free Coins not available");
            Debug.Log("V4VC SUCCESS: name = " + this.name + ", amount = " + 1);
            SaveGameManager.Instance.PlayerSlot.JewelsAmount++;
            labelCoinAmount.text = SaveGameManager.Instance.PlayerSlot.JewelsAmount.ToString();
            PlayerPrefs.SetFloat("Jewels",SaveGameManager.Instance.PlayerSlot.JewelsAmount);
        }
    }
    
    // Callback function
    // bSuccess - Identifies whether the video shown was confirmed as played in full or not
    // name - The name of the custom currency
    // amount - The amount of the custom currency rewarded by AdColony
    void V4VCFinished(bool bSuccess, string name, int amount)
    {
        // Nothing is granted when the video was not confirmed as fully watched.
        if (bSuccess)
        {
            Debug.Log("V4VC SUCCESS: name = " + name + ", amount = " + amount);
            // The gem total is mirrored into the "Jewels" pref as a float and the label updated
            // at once.
            SaveGameManager.Instance.PlayerSlot.JewelsAmount += amount;
            labelCoinAmount.text = SaveGameManager.Instance.PlayerSlot.JewelsAmount.ToString();
            PlayerPrefs.SetFloat("Jewels",SaveGameManager.Instance.PlayerSlot.JewelsAmount);
		
			if(RalletecMobileAnalyticsManager.getInstance() != null)
			{						
				RalletecMobileAnalyticsManager.getInstance().SendEvent(
																		"Video", 
																		"Coins_Earned", 
																		"Gems",
																		amount.ToString() , 
																		SaveGameManager.Instance.PlayerSlot.JewelsAmount.ToString()
																		);
			}
        }
        else
        {
            Debug.Log("V4VC FAILED!");
        }
    }
	
	void Update()
    {
        if( Input.GetKeyDown(KeyCode.Escape) )
        {
			
        }
    }
}
