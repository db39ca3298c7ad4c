/*
 * Downloads and shows a cross-promotion banner from a singleton that persists across scenes. If
 * the network is reachable on Start, it fetches a text list from ServerUrl and splits it at the
 * first comma into an image URL and a store URL. It then downloads the image into a sprite and
 * marks it loaded. ShowPromo shows the panel only once the image is loaded; otherwise it retries
 * the download and at once reports the promo as closed. Showing or clicking the promo records
 * PromoShown, and every hide path calls the requester's OnPromoClosed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PromoManager : MonoBehaviour
{
    private const string ServerUrl = "http://promo.example";

    public static PromoManager Instance;

    private string _imageUrl;
    private string _storeUrl;

	[SerializeField] private GameObject _promoPanel;
	[SerializeField] private Image _promoImage;

    private bool _isImgLoaded;

    private IShowPromo _lastRequester;

    public static bool PromoShown
    {
        // Persisted as 0 or 1 in PlayerPrefs. GameMenu checks it before asking for a promo, so
        // once set, the promo is no longer offered from there.
        get { return PlayerPrefs.GetInt("PromoShown", 0) == 1; }
        set
        {
            PlayerPrefs.SetInt("PromoShown", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    private void Awake()
    {
        if (!Instance)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        TryLoadImg();
    }

    private void TryLoadImg()
    {
        // Stopping running coroutines first keeps a retry from ShowPromo from running alongside an
        // earlier download.
        StopAllCoroutines();

        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            StartCoroutine(DownloadList());
        }
    }

    private IEnumerator DownloadList()
    {
        var www = new WWW(ServerUrl);
        yield return www;

        var listContent = www.text;
        www.Dispose();
        // Example: the text "img,store,x" gives the image URL "img" and the store URL "store,x".
        // Text with no comma leaves both URLs unset, and nothing is downloaded.
        var indexOfDivider = listContent.IndexOf(",");

        if (indexOfDivider < 0)
        {
            yield break;
        }

        _imageUrl = listContent.Remove(indexOfDivider);
        _storeUrl = listContent.Substring(indexOfDivider + 1);

		StartCoroutine(DownloadImage(_imageUrl));
    }

	private IEnumerator DownloadImage(string imageUrl)
	{
		var www = new WWW(imageUrl);
		yield return www;

		if (www.error != null)
		{
			www.Dispose();
			yield break;
		}

		// A new ARGB32 texture without mipmaps, sized like the downloaded image, receives the
		// pixels.
		var loadedTexture = new Texture2D(www.texture.width, www.texture.height, TextureFormat.ARGB32, false);
		www.LoadImageIntoTexture(loadedTexture);
		www.Dispose();

		// The sprite covers the whole texture with a centre pivot, and SetNativeSize makes the
		// Image match the picture's pixel size.
		_promoImage.sprite = Sprite.Create(loadedTexture, new Rect(0, 0, loadedTexture.width, loadedTexture.height), new Vector2(0.5f, 0.5f));
		_promoImage.SetNativeSize();

		// Reached only after a successful download; ShowPromo checks this flag.
		_isImgLoaded = true;
	}

	public void OnClickPromo()
	{
		Application.OpenURL(_storeUrl);

		_promoPanel.SetActive(false);
		PromoShown = true;
		OnPromoHide();

		AnalyticManager.Instance.PromoClick();
    }

    public void ShowPromo(IShowPromo requester)
    {
        _lastRequester = requester;

        // Even when the panel is shown, the requester hears nothing until ClosePromo or
        // OnClickPromo runs.
        if (_isImgLoaded)
        {
			_promoPanel.SetActive(true);
			PromoShown = true;
        }
        else
        {
            TryLoadImg();
            OnPromoHide();
        }
    }

    public void ClosePromo()
    {
        _promoPanel.SetActive(false);
        OnPromoHide();

        AnalyticManager.Instance.PromoClose();
    }

    private void OnPromoHide()
    {
        // Uses the requester stored by the most recent ShowPromo call.
        _lastRequester.OnPromoClosed();
    }
}
