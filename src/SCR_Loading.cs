/*
 * Drives the loading scene. Awake places a random localized tip and a background under the Loading
 * object, and the Start coroutine picks and loads the next scene. The choice reads PlayerPrefs set
 * elsewhere: LoadingFromLevel "yes" leads to a tally scene, FromTally 1 leads to the menu, and
 * anything else loads CurrentScene. Unused assets are unloaded before these loads, except when
 * coming from the splash, which goes straight to the menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SCR_Loading : MonoBehaviour
{
        VservPlugin vservPlugin;
        public static bool ftue = true;
        void Awake()
        {
            // With int arguments, Random.Range excludes the upper bound, so index runs 0 to 13 and
            // the tip key runs from Loading_0 to Loading_13.
            int index = Random.Range(0,14);
            Debug.Log("index = " + index);
            GameObject loadingBg = (GameObject)Instantiate(Utility.LoadResource("GUI/LoadingBG/loadingBg_0.prefab", LoadAssetBundles.abMenuPrefabs));
            // Expects a scene object named Loading with a child loadingTipText that carries
            // UILocalize; the background is parented under Loading.
            GameObject loading = GameObject.Find("Loading");
            Transform text =loading.transform.FindChild("loadingTipText");
            text.gameObject.GetComponent<UILocalize>().key = "Loading_" + index;
            loadingBg.transform.parent = loading.transform;
        }
        private IEnumerator Start()
        {
                if (AdMobManagerScript.m_initialized)
                {
                        AdMobManager.hideAds();
                }
                Debug.Log("SCR_Loading loading Menu");
                if (!UIPlayTutorial.fromsplash)
                {
                        string levelName = PlayerPrefs.GetString("CurrentScene");
                        string loadingFromlevel = PlayerPrefs.GetString("LoadingFromLevel", "no");
                        // An empty CurrentScene is only logged; execution continues.
                        if (string.IsNullOrEmpty(levelName))
                        {
                                Debug.LogError("There is no level selected!");
                        }

                        // Waits for unused assets to be freed before starting the next load.
                        AsyncOperation unloading = Resources.UnloadUnusedAssets();
                        yield return unloading;
                        if (loadingFromlevel == "yes")
                        {
                                AsyncOperation async;
                                // A player not yet marked as returning gets the tutorial tally
                                // scene, and the profile is saved and flushed right away.
                                if (!SaveGameManager.Instance.PlayerSlot.IsUserNotFirstTime)
                                {
                                        async = Application.LoadLevelAsync("tally_tutorial");
                                        SaveGameManager.Instance.Save();
                                        SaveGameManager.Instance.Flush();
                                }
                                else
                                {
                                        string zone_id = null;

                                        //VSERV
                                        zone_id = "YOUR_VSERV_ZONE_ID";

                                        if (vservPlugin == null)
                                        {
                                                vservPlugin = new VservPlugin();
                                        }

                                        // An interstitial is shown before the regular tally scene
                                        // loads.
                                        vservPlugin.SetCacheNextAd(false);
                                        vservPlugin.SetShowAt("in");
                                        vservPlugin.DisplayAd(zone_id, "interstitial");

                                        async = Application.LoadLevelAsync("tally");
                                }
                                // Cleared before waiting on the load, so the next pass through
                                // this scene takes the other branch.
                                PlayerPrefs.SetString("LoadingFromLevel", "no");
                                yield return async;
                        }
                        else
                        {
                                AsyncOperation async;

                                int fromTally = PlayerPrefs.GetInt("FromTally", 0);

                                if (fromTally == 1)
                                {
                                        Debug.Log("SCR_Loading loading Menu222");
                                        async = Application.LoadLevelAsync("menu");
                                        yield return async;
                                }
                                else
                                {
                                        Debug.Log("SCR_Loading loading Menu111--calling menu here");
                                        async = Application.LoadLevelAsync(levelName);
                                        yield return async;
                                }
                        }
                }
                else
                {
                        // Clears the splash flag so the next pass takes the normal path. This load
                        // is not awaited, so the log below runs before the menu is ready.
                        UIPlayTutorial.fromsplash = false;
                        Application.LoadLevelAsync("menu");
                }

                Debug.Log("Loading complete");
        }
}
