/*
 * Fills a promo popup from the data model's promo list when it wakes. Four promos are looked up by
 * fixed names: "movie" drives the big button and title, "ticket" and "preOrder" drive the two
 * small buttons, and "image" supplies a picture that is downloaded. Each element is shown only if
 * its promo exists and is enabled. Pressing a button opens that promo's link after a short delay.
 */
using System.Collections;
using System.Collections.Generic;
using ThriftDataModel;
using UnityEngine;

using ThriftProtocol;

public class PromoPopupController : PopupController
{
    public GameObject bigButton = null;
    public GameObject bigImage = null;
    public GameObject promoButton1 = null;
    public GameObject promoButton2 = null;
    public UILabel titleLabel = null;
    public TweenAlpha loadingIcon = null;

    /// <summary>
    /// UpdateData fills these and EnableButtons reads them; they start false, so with no promo data
    /// every element stays hidden.
    /// </summary>
    private string bigButtonUrl = null;
    private string promoButton1Url = null;
    private string promoButton2Url = null;
    private bool bigButtonEnabled = false;
    private bool promoButton1Enabled = false;
    private bool promoButton2Enabled = false;
    private bool bigImageEnabled = false;
    private bool buttonPressed = false;


    private List<Promo> promos;

    public void Awake()
    {
        base.Awake();
        UpdateUI();
    }


    public void OnCloseButton()
    {
        Close();
    }

    protected void UpdateUI()
    {
        promos = Singleton<DataModelManager>.Instance.DataModel.Promos;

        // Even on a missing list EnableButtons still runs, which hides every promo element.
        if (promos == null)
        {
            Debug.LogWarning("Promo screen: data model loading fail.");
        }
        else
        {
	        UpdateData();
        }

        EnableButtons();
    }

    private void UpdateData()
    {
        // Find returns the first promo with that exact, case-sensitive name, or null if there is
        // none.
        Promo movie = promos.Find(x => x.Name == "movie");
        Promo ticket = promos.Find(x => x.Name == "ticket");
        Promo preorder = promos.Find(x => x.Name == "preOrder");
        Promo image = promos.Find(x => x.Name == "image");

        // An element is used only when Enable is above zero; for example, Enable 0 leaves the big
        // button hidden and the title untouched.
        if (movie != null && movie.Enable > 0)
        {
            bigButtonUrl = movie.LinkUrl;
            titleLabel.text = movie.DisplayName;
            bigButtonEnabled = true;
        }
        if (ticket != null && ticket.Enable > 0)
        {
            promoButton1Url = ticket.LinkUrl;
            promoButton1.GetComponentInChildren<UILabel>().text = ticket.DisplayName;
            promoButton1Enabled = true;
        }
        if (preorder != null && preorder.Enable > 0)
        {
            promoButton2Url = preorder.LinkUrl;
            promoButton2.GetComponentInChildren<UILabel>().text = preorder.DisplayName;
            promoButton2Enabled = true;
        }
        if (image != null && image.Enable > 0)
        {
            bigImageEnabled = true;
            // For the image promo, LinkUrl is the address the picture is downloaded from, not a
            // click target.
            StartCoroutine(ShowImage(image.LinkUrl));
        }

    }

    private void EnableButtons()
    {
        bigButton.SetActive(bigButtonEnabled);
        bigImage.SetActive(bigImageEnabled);
        promoButton1.SetActive(promoButton1Enabled);
        promoButton2.SetActive(promoButton2Enabled);

        // When exactly one small button is shown, its x is set to 0 to centre it and its y is
        // kept; when both or neither are shown, their positions stay as they are.
        if (promoButton1Enabled && !promoButton2Enabled)
        {
            promoButton1.transform.localPosition = new Vector3(0, promoButton1.transform.localPosition.y, 0);
        }
        else if (!promoButton1Enabled && promoButton2Enabled)
        {
            promoButton2.transform.localPosition = new Vector3(0, promoButton2.transform.localPosition.y, 0);
        }
    }

    public void OnBigButton()
    {
        buttonPressed = true;
        // Setting the flag makes DelayOpenUrl wait half a second before opening the link.
        StartCoroutine(DelayOpenUrl(bigButtonUrl));
    }

    public void OnPromoButton1()
    {
        buttonPressed = true;
        StartCoroutine(DelayOpenUrl(promoButton1Url));
    }

    public void OnPromoButton2()
    {
        buttonPressed = true;
        StartCoroutine(DelayOpenUrl(promoButton2Url));
    }

    /// <summary>
    /// The loading icon stays visible if the download fails or returns no texture.
    /// </summary>
    IEnumerator ShowImage(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        if (string.IsNullOrEmpty(www.error) && www.texture != null)
        {
            loadingIcon.gameObject.SetActive(false);
            bigImage.GetComponentInChildren<UITexture>().mainTexture = www.texture;
        }
    }

    /// <summary>
    /// Waits 0.5 s only if a button press set the flag, then clears the flag and opens the URL.
    /// </summary>
    IEnumerator DelayOpenUrl(string url)
    {
        if (buttonPressed)
        {
            yield return new WaitForSeconds(0.5f);
        }

        buttonPressed = false;

        Application.OpenURL(url);
    }
    
}
