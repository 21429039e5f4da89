/*
 * Connects the app to the Tapjoy service with per-platform credentials and logs each Tapjoy
 * callback it receives. Unity calls Awake before Start, so all twenty plugin events are subscribed
 * before Start sends the connect request, and the connect result reaches the handlers. OnDisable
 * removes the same twenty handlers, one for each subscription made in Awake. None of the handlers
 * keeps state or calls into other code; each only writes a log line.
 */
using UnityEngine;

public class TapJoyScripts : MonoBehaviour
{
    /// <summary>
    /// These are set in the Inspector; Start passes either the Android pair or the iOS pair to the
    /// connect request, depending on the running platform.
    /// </summary>
    public string m_androidAppId;
    public string m_androidSecretKey;
    public string m_iOSAppId;
    public string m_iOSSecretKey;

    /// <summary>
    /// Sends the connect request once, at startup; its outcome arrives later through the
    /// connectCallSucceeded or connectCallFailed events.
    /// </summary>
    void Start()
    {
        //Only used for thread android application for java coorotine equivalents
        if (Application.platform == RuntimePlatform.Android)
        {
            // Attaches the calling thread to the Java VM so the Android plugin's JNI calls can run
            // from it; other platforms skip this step.
            AndroidJNI.AttachCurrentThread();
        }

        // Turns on the plugin's own logging on every platform, and does so before the connect
        // request so that the request is logged too.
        TapjoyPlugin.EnableLogging(true);

        // Only Android and the iOS player send a connect request; on any other platform, such as
        // the editor, no request is made and no connect event follows.
        if (Application.platform == RuntimePlatform.Android)
        {
            TapjoyPlugin.RequestTapjoyConnect(m_androidAppId, m_androidSecretKey);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            TapjoyPlugin.RequestTapjoyConnect(m_iOSAppId, m_iOSSecretKey);
        }
    }

    void Awake()
    {
        Debug.Log("Awaking and adding Tapjoy Events");
        // Keeps this object, and with it these subscriptions, alive across scene loads.
        DontDestroyOnLoad(this);
        TapjoyPlugin.connectCallSucceeded += HandleTapjoyConnectSuccess;
        TapjoyPlugin.connectCallFailed += HandleTapjoyConnectFailed;
        TapjoyPlugin.getTapPointsSucceeded += HandleGetTapPointsSucceeded;
        TapjoyPlugin.getTapPointsFailed += HandleGetTapPointsFailed;
        TapjoyPlugin.spendTapPointsSucceeded += HandleSpendTapPointsSucceeded;
        TapjoyPlugin.spendTapPointsFailed += HandleSpendTapPointsFailed;
        TapjoyPlugin.awardTapPointsSucceeded += HandleAwardTapPointsSucceeded;
        TapjoyPlugin.awardTapPointsFailed += HandleAwardTapPointsFailed;
        TapjoyPlugin.tapPointsEarned += HandleTapPointsEarned;
        TapjoyPlugin.getFullScreenAdSucceeded += HandleGetFullScreenAdSucceeded;
        TapjoyPlugin.getFullScreenAdFailed += HandleGetFullScreenAdFailed;
        TapjoyPlugin.getDailyRewardAdSucceeded += HandleGetDailyRewardAdSucceeded;
        TapjoyPlugin.getDailyRewardAdFailed += HandleGetDailyRewardAdFailed;
        TapjoyPlugin.getDisplayAdSucceeded += HandleGetDisplayAdSucceeded;
        TapjoyPlugin.getDisplayAdFailed += HandleGetDisplayAdFailed;
        TapjoyPlugin.videoAdStarted += HandleVideoAdStarted;
        TapjoyPlugin.videoAdFailed += HandleVideoAdFailed;
        TapjoyPlugin.videoAdCompleted += HandleVideoAdCompleted;
        TapjoyPlugin.viewOpened += HandleViewOpened;
        TapjoyPlugin.viewClosed += HandleViewClosed;
    }
    void OnDisable()
    {
        // Any handler added in Awake must also be removed here; a subscription left behind would
        // keep the plugin's static events pointing at this object after it is disabled.
        Debug.Log("Disabling and removing Tapjoy Events");
        TapjoyPlugin.connectCallSucceeded -= HandleTapjoyConnectSuccess;
        TapjoyPlugin.connectCallFailed -= HandleTapjoyConnectFailed;
        TapjoyPlugin.getTapPointsSucceeded -= HandleGetTapPointsSucceeded;
        TapjoyPlugin.getTapPointsFailed -= HandleGetTapPointsFailed;
        TapjoyPlugin.spendTapPointsSucceeded -= HandleSpendTapPointsSucceeded;
        TapjoyPlugin.spendTapPointsFailed -= HandleSpendTapPointsFailed;
        TapjoyPlugin.awardTapPointsSucceeded -= HandleAwardTapPointsSucceeded;
        TapjoyPlugin.awardTapPointsFailed -= HandleAwardTapPointsFailed;
        TapjoyPlugin.tapPointsEarned -= HandleTapPointsEarned;
        TapjoyPlugin.getFullScreenAdSucceeded -= HandleGetFullScreenAdSucceeded;
        TapjoyPlugin.getFullScreenAdFailed -= HandleGetFullScreenAdFailed;
        TapjoyPlugin.getDailyRewardAdSucceeded -= HandleGetDailyRewardAdSucceeded;
        TapjoyPlugin.getDailyRewardAdFailed -= HandleGetDailyRewardAdFailed;
        TapjoyPlugin.getDisplayAdSucceeded -= HandleGetDisplayAdSucceeded;
        TapjoyPlugin.getDisplayAdFailed -= HandleGetDisplayAdFailed;
        TapjoyPlugin.videoAdStarted -= HandleVideoAdStarted;
        TapjoyPlugin.videoAdFailed -= HandleVideoAdFailed;
        TapjoyPlugin.videoAdCompleted -= HandleVideoAdCompleted;
        TapjoyPlugin.viewOpened -= HandleViewOpened;
        TapjoyPlugin.viewClosed -= HandleViewClosed;
    }

    public void HandleTapjoyConnectSuccess() { Debug.Log("HandleTapjoyConnectSuccess"); }
    public void HandleTapjoyConnectFailed() { Debug.Log("HandleTapjoyConnectFailed"); }
    /// <summary>
    /// The handlers below only log; the point counts passed to them are written out and never
    /// stored.
    /// </summary>
    private void HandleGetTapPointsSucceeded(int points) { Debug.Log("HandleGetTapPointsSucceeded: " + points); }
    public void HandleGetTapPointsFailed() { Debug.Log("HandleGetTapPointsFailed"); }
    public void HandleSpendTapPointsSucceeded(int points) { Debug.Log("HandleSpendTapPointsSucceeded: " + points); }
    public void HandleSpendTapPointsFailed() { Debug.Log("HandleSpendTapPointsFailed"); }
    public void HandleAwardTapPointsSucceeded() { Debug.Log("HandleAwardTapPointsSucceeded"); }
    public void HandleAwardTapPointsFailed() { Debug.Log("HandleAwardTapPointsFailed"); }
    public void HandleTapPointsEarned(int points) { Debug.Log("CurrencyEarned: " + points); }
    public void HandleGetFullScreenAdSucceeded() { Debug.Log("HandleGetFullScreenAdSucceeded"); }
    public void HandleGetFullScreenAdFailed() { Debug.Log("HandleGetFullScreenAdFailed"); }
    public void HandleGetDailyRewardAdSucceeded() { Debug.Log("HandleGetDailyRewardAdSucceeded"); }
    public void HandleGetDailyRewardAdFailed() { Debug.Log("HandleGetDailyRewardAdFailed"); }
    public void HandleGetDisplayAdSucceeded() { Debug.Log("HandleGetDisplayAdSucceeded"); }
    public void HandleGetDisplayAdFailed() { Debug.Log("HandleGetDisplayAdFailed"); }
    public void HandleVideoAdStarted() { Debug.Log("HandleVideoAdStarted"); }
    public void HandleVideoAdFailed() { Debug.Log("HandleVideoAdFailed"); }
    public void HandleVideoAdCompleted() { Debug.Log("HandleVideoAdCompleted"); }
    /// <summary>
    /// The view type is logged through ToString, which gives the enum member's name.
    /// </summary>
    public void HandleViewOpened(TapjoyViewType viewType) { Debug.Log("HandleViewOpened of view type " + viewType.ToString()); }
    public void HandleViewClosed(TapjoyViewType viewType) { Debug.Log("HandleViewClosed of view type " + viewType.ToString()); }
}
