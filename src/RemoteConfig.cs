/*
 * Downloads a plain-text key=value config at most once per interval and stores each entry in
 * PlayerPrefs. It then compares the stored required version with the running build. When the build
 * is older, Update moves to the "black" scene, keeping this object alive, and shows the update
 * popup. The Later button appears only if the update is not mandatory. When the build is current,
 * the object destroys itself.
 */
using System.Collections;
using UnityEngine;
using System;

public class RemoteConfig : MonoBehaviour {

    public float CheckHoursInterval = 24f;
    public string ConfigUrlPrefix = "https://config.example/f18";

    public GameObject UpdatePopup;
    public GameObject UpdateLaterButton;
    private bool popupOn;
    private bool updateLaterButtonActive = true;

    // Use this for initialization
    void Start () {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // The stored value is a tick count. Its default "0" is year 1, so the first run always
            // downloads, and an interval of 0 downloads on every start.
            if (CheckHoursInterval == 0 || System.DateTime.Now > new System.DateTime(Int64.Parse(PlayerPrefs.GetString("LastDownloadConfig", "0"))).AddHours(CheckHoursInterval))
            {
                StartCoroutine(downloadConfig());
            }
        } 
    }

    IEnumerator downloadConfig()
    {
        // The timestamp is saved before the request, so a failed download still waits a full
        // interval before retrying.
        PlayerPrefs.SetString("LastDownloadConfig", DateTime.Now.Ticks.ToString());
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            string cfg_url = string.Empty;
            string prefix = HttpsPrefix(ConfigUrlPrefix);
            if (Master.LiteVersion)
            {
                cfg_url = string.Format("{0}/cfg_{1}.txt", prefix, Master.Market.ToString().ToLower());
            }
            else
            {
                cfg_url = string.Format("{0}/cfg_pro_{1}.txt", prefix, Master.Market.ToString().ToLower());
            }

            Debug.Log(cfg_url);
            WWW w = new WWW(cfg_url);
            float duration = 0f;
            // Polls each frame until the request finishes, errors, or 30 seconds of scaled frame
            // time pass.
            while (!w.isDone && duration < 30 && w.error == null)
            {
                duration += Time.deltaTime;
                yield return 0;
            }

            if (string.IsNullOrEmpty(w.error) && duration < 30)
            {
                string result = w.text;
                Debug.Log(w.text);
                if (!string.IsNullOrEmpty(result))
                {
                    try
                    {
                        // Each line with "=" becomes a PlayerPrefs string. The key is the text
                        // before the first "=", and the value is everything after it, so "A=b=c"
                        // stores "b=c" under "A".
                        foreach (string line in result.Split(new char[] { '\n' }))
                        {
                            if (line.Contains("="))
                            {
                                PlayerPrefs.SetString(line.Split(new char[] { '=' })[0], line.Substring(line.IndexOf('=') + 1));
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.Log(e.ToString());
                    }
                }
            }
            else
            {
                Debug.Log(w.error);
            }

        }
        // Runs even offline or after a failed download, using whatever was stored earlier. The
        // defaults make the required version equal the current one, so no popup appears.
        string requiredVersion = PlayerPrefs.GetString("REQUIRED_VERSION", DynamicBuildCode.VersionCode);
        string requiredVersionMandatory = PlayerPrefs.GetString("REQUIRED_VERSION_MANDATORY", "NO");
        bool requiredVersionIsMandatory = requiredVersionMandatory.Equals("YES");
        int requiredVersionNumber = DynamicBuildCode.VersionToNumber(requiredVersion);
        int currentVersionNumber = DynamicBuildCode.VersionToNumber(DynamicBuildCode.VersionCode);
        Debug.LogFormat("VERSION STATE, Current={0}({1}) Required={2}({3}) Mandatory={4}", DynamicBuildCode.VersionCode, currentVersionNumber, requiredVersion, requiredVersionNumber, requiredVersionMandatory);
        if (requiredVersionNumber > currentVersionNumber)
        {
            popupOn = true;
            // Only the exact string "YES" makes the update mandatory and hides the Later button.
            updateLaterButtonActive = !requiredVersionIsMandatory;
        }
        else
        {
            Destroy(this.gameObject);
        }

    }

    private static string HttpsPrefix(string prefix)
    {
        if (prefix != null && prefix.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
        {
            return "https://" + prefix.Substring("http://".Length);
        }
        return prefix;
    }

    public void UpdateNow()
    {
        RAnalytics.DesignEvents("POPUPUPDATE","Ok");
        Application.OpenURL(Master.MarketUrl);
    }

    /// <summary>
    /// Choosing "later" returns to the menu scene and removes the popup.
    /// </summary>
    public void Close()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("menu");
        RAnalytics.DesignEvents("POPUPUPDATE","Later");
        popupOn = false;
        Destroy(UpdatePopup);
    }

    /// <summary>
    /// Runs in two frames. First it loads the "black" scene and keeps this object alive through
    /// DontDestroyOnLoad. Once that scene is active, it logs a view, shows the popup and clears
    /// popupOn so this runs only once.
    /// </summary>
    void Update()
    {
        if (popupOn)
        {
            if (!UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("black"))
            {
                DontDestroyOnLoad(gameObject);
                UnityEngine.SceneManagement.SceneManager.LoadScene("black");
            }
            else {
                RAnalytics.DesignEvents("POPUPUPDATE", "View");
                UpdatePopup.SetActive(true);
                UpdateLaterButton.SetActive(updateLaterButtonActive);
                popupOn = false;
            }
        }
    }
}
