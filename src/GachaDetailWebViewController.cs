/*
 * Closes the gacha detail webview by destroying the GameObject this component sits on when its
 * button is clicked.
 */
using UnityEngine;

public class GachaDetailWebViewController : MonoBehaviour
{
    #region Members
    public GameObject closeButton;

    private UI.Webview.WebView_NGUI webView;
    #endregion Members

    #region MonoBehaviour

    void Start()
    {
    }

    void Update()
    {
    }

    #endregion MonoBehaviour

    public void OnButtonClick()
    {
        Object.Destroy(this.transform.gameObject);
    }
}
