/*
 * Opens one webview for Url under the scene object named "WebViewParent" and shows a gacha image,
 * either from a given texture or from a thumbnail in the gacha's asset bundle. A static reference
 * keeps at most one view open across all instances, and IsWebViewOpen reports it. Image loading
 * clones masterProxy, waits for it to load the asset, copies its ThumbnailHolder texture into the
 * child UITexture, then destroys the clone.
 */
using System.Collections;

using ThriftDataModel;

using UI.Webview;

using UnityEngine;

public class GachaDetailButtonController : MonoBehaviour
{
    public GameObject webViewPrefab;
    public string Url;

    public TweenAlpha loadingIcon;

    public PrefabProxy masterProxy;

    private static GameObject webViewObject;
    private GameObject webViewParent;

    private UITexture gachaImageHolder;

    void Start()
    {
        webViewParent = GameObject.Find("WebViewParent");
        // Each instance's Start clears the shared static, forgetting any view opened earlier.
        webViewObject = null;
    }

    public void OnButtonClick()
    {
        // Unity's overloaded == treats a destroyed object as null, so this passes again once the
        // view is destroyed; any open popup also blocks it.
        if (webViewObject == null && PopupManager.PopupCount <= 0)
        {
            webViewObject = CreateWebView(webViewPrefab);
        }
    }

    GameObject CreateWebView(GameObject prefab)
    {
        GameObject viewObject = (GameObject)Instantiate(prefab);
        viewObject.transform.parent = webViewParent.transform;
        viewObject.transform.localScale = new Vector3(1,1,1);

        SetWebViewUrl(viewObject.GetComponentInChildren<WebView_NGUI>(), Url);
        return viewObject;
    }

    void SetWebViewUrl(WebView_NGUI webView, string Url)
    {
        if (webView != null)
        {
            webView.SetUrl(Url);
        }
    }

    public static bool IsWebViewOpen()
    {
        return (webViewObject != null);
    }

    public void ShowImage(Texture texture , Gacha gacha = null)
    {
        gachaImageHolder = GetComponentInChildren<UITexture>();
        // A supplied texture wins; the bundle loads only when none is given and both gacha and
        // masterProxy are set, otherwise the loading icon stays visible.
        if (texture != null)
        {
            gachaImageHolder.mainTexture = texture;
            loadingIcon.gameObject.SetActive(false);
        }
        else if (gacha != null && masterProxy != null)
        {
            var model = Singleton<DataModelManager>.Instance.DataModel;
            StartCoroutine(LoadAsset(gacha.Asset, model.GetGachaBundleId(gacha), AfterAssetLoaded, gachaImageHolder));
        }
    }

    IEnumerator LoadAsset(string asset, int bundleId, System.Action<PrefabProxy, UITexture> cb, UITexture gachaImageHolder)
    {
        GameObject tmp = (GameObject)Instantiate(masterProxy.gameObject);
        PrefabProxy proxy = tmp.GetComponent<PrefabProxy>();
        yield return StartCoroutine(proxy.ChangeAssetCoroutine(asset, bundleId));
        if (cb != null)
        {
            cb(proxy, gachaImageHolder);
        }
    }

    void AfterAssetLoaded(PrefabProxy proxy, UITexture imageHolder)
    {
        GameObject gachaAsset = proxy.Prefab;
        if (gachaAsset != null)
        {
            var thumbnailHolder = gachaAsset.GetComponent<ThumbnailHolder>();
            Texture gachaThumb = thumbnailHolder.thumbnail;
            loadingIcon.gameObject.SetActive(false);
            imageHolder.mainTexture = gachaThumb;
        }
        else
        {
            Debug.LogWarning(("Scene Gacha Offer: can not load asset from asset bundle"));
        }

        // The temporary proxy clone is destroyed whether or not the asset loaded.
        Destroy(proxy.gameObject);
    }

}
