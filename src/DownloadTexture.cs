/*
 * Downloads an image from url when the component starts and, if a texture comes back, shows it on
 * the sibling UITexture at native pixel size; the texture is destroyed with the component.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(UITexture))]
public class DownloadTexture : MonoBehaviour
{
    public string url = "http://www.yourwebsite.com/logo.png";

    Texture2D mTex;

    IEnumerator Start ()
    {
        WWW www = new WWW(url);
        yield return www;
        mTex = www.texture;

        if (mTex != null)
        {
            UITexture ut = GetComponent<UITexture>();
            ut.mainTexture = mTex;
            ut.MakePixelPerfect();
        }

        www.Dispose();
    }

    void OnDestroy ()
    {
        if (mTex != null) Destroy(mTex);
    }
}
