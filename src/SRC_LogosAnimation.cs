using UnityEngine;
using System.Collections;

public class SRC_LogosAnimation : MonoBehaviour
{
    public GameObject logos;
    public GameObject RalletecLogo;
    public GameObject CNLogo;

    string m_mainPath;
    string m_expPath;
	
	// Use this for initialization
	void Start ()
	{
        // The expansion path is kept because GetMainOBBPath is called with it again after any
        // download.
        m_expPath = GooglePlayDownloader.GetExpansionFilePath();
        m_mainPath = GooglePlayDownloader.GetMainOBBPath(m_expPath);

        Debug.Log("m_expPath: " + m_expPath);
        Debug.Log("m_mainPath: " + m_mainPath);
        if (m_mainPath != null)
        {
            StartCoroutine(LoadCacheContent(false));
        }
        else
        {
            Debug.Log("Fetching OBB");
            GooglePlayDownloader.FetchOBB();
            StartCoroutine(LoadCacheContent(true));
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("Coming every time on escape!!!");
            Application.Quit();
        }
	}

    private IEnumerator SplashScreen()
    {
		Debug.Log ("$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$");
		CNLogo.SetActive(true);
        RalletecLogo.SetActive(false);
        yield return new WaitForSeconds(2.0f);
        CNLogo.SetActive(false);
        RalletecLogo.SetActive(true);
		yield return new WaitForSeconds(2.0f);
        Application.LoadLevel("splash");
    }

    private IEnumerator LoadCacheContent(bool waitForDownloader)
    {
        // Polls once a second until GetDownloadState returns 5. When Start already found the path,
        // waitForDownloader is false and the loop is skipped.
        while (waitForDownloader && GooglePlayDownloader.GetDownloadState() != 5L)
        {
            Debug.Log("waiting for downloader");
            yield return new WaitForSeconds(1.0f);
        }

        // Read again because a download started in Start may only have produced the file now.
        m_mainPath = GooglePlayDownloader.GetMainOBBPath(m_expPath);

        if (string.IsNullOrEmpty(m_mainPath))
        {
            Debug.Log("download has ended, but still can't detect main path. We didin't detect the package?");
        }

        Debug.Log("Get main path: " + m_mainPath);
        // When the path is still null or empty, the URL becomes only the file scheme, and the load
        // below is still attempted.
        string path = "file://" + m_mainPath;
        Debug.Log("downloading " + path);

        // Version 0 is the cache version, so a cached copy for the same URL is reused. The yield
        // resumes once the load has finished or failed.
        WWW www = WWW.LoadFromCacheOrDownload(path, 0);
        yield return www;

        // On failure the splash sequence is never started, so the logos scene stays up.
        if (www.error != null)
        {
            Debug.Log("wwww error " + www.error);
            ShowGoogleDownloaderError();
        }
        else
        {
            StartCoroutine(SplashScreen());
        }
    }
    void ShowGoogleDownloaderError()
    {
    }
}
