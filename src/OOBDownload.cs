/*
 * Makes sure the main expansion file is present before the intro scene is entered. Start resolves
 * the storage path and shows an error if there is none. Otherwise it starts a fetch when the main
 * file is missing. loadLevel then polls for the file, loads it through the WWW cache and switches
 * scenes on success.
 */
using UnityEngine;
using System.Collections;

public class OOBDownload : MonoBehaviour {

	public UILabel Label;
	public GameObject BtnDownload;
	private string expPath;
	private string logtxt;
	private bool downloadStarted = false;		
	public Object DynamicVersionReference;
	
	void Start () 
	{
		// -1 is SleepTimeout.NeverSleep, which keeps the screen on while waiting.
		Screen.sleepTimeout = -1;		
				
		expPath = GooglePlayDownloader.GetExpansionFilePath();	
		
		if (expPath == null)
		{
			Label.text = "External storage is not available!";
			
			if(BtnDownload.activeSelf)
				BtnDownload.SetActive(false);
		}
		else
		{
			string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
			
			if (mainPath != null)
	            StartCoroutine(loadLevel());
			else
			{	
				GooglePlayDownloader.FetchOBB();	
                StartCoroutine(loadLevel());
			}
		}
	}
	
	protected IEnumerator loadLevel()
	{
        if(BtnDownload.activeSelf)
            BtnDownload.SetActive(false);

        string mainPath;
		
		do
		{
			// Polls every half second and never ends if the file never appears.
			yield return new WaitForSeconds(0.5f);
			mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
			
		} while (mainPath == null);
		
		// A second run, such as one started by Download after Start, skips the load and switches
		// scene directly.
		if(!downloadStarted)
		{			
			downloadStarted = true;
			
			string uri = "file://" + mainPath;			
			
			Debug.Log(uri);
			
			WWW www = WWW.LoadFromCacheOrDownload(uri, 0);
			
			yield return www;
			
            Debug.Log("Fine www");
            if (www.error == null)
            {
                Application.LoadLevel("intro");
            }
            else
            {
                // On error the scene does not change; the message is only logged.
                Debug.Log(www.error);
            }
		}
        else
            Application.LoadLevel("intro");
	}

    public void Download()
    {
        if (BtnDownload.activeSelf)
            BtnDownload.SetActive(false);

        GooglePlayDownloader.FetchOBB();
        StartCoroutine(loadLevel());

    }
}
