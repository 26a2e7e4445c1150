/*
 * Shows one cross-promotion image on the attached Button and opens that ad's store link when
 * clicked. On first enable it binds to the BRATALORGamesInit on the "CYYGAMES_INIT" object.
 * Refresh then runs when that loader finishes reading its ad list, on every enable, and every 30
 * seconds. Refresh asks the loader for a weighted random AdData and picks the image field that
 * matches _Type. It loads that image from the persistent cache if present, otherwise downloads it
 * and writes it there as PNG. _Current is assigned only when a load coroutine completes, so clicks
 * before the first image do nothing.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ContentSizeFitter))]
[RequireComponent(typeof(Button))]
public class Ad : MonoBehaviour
{
	/// <summary>
	/// Chooses the AdData image field: imageBanner for Banner, imageFull for Full, image for
	/// Trigger or anything else.
	/// </summary>
	public BRATALORAdType _Type;

	private AdData _Current;
	private BRATALORGamesInit _BRATALORGamesInit;
	private string imageLocalPath;
	private Button _Button;
	private bool inied;

	/// <summary>
	/// Seconds left until the next automatic Refresh; Update counts it down and resets it to 30.
	/// </summary>
	private float RefreshTime = 30;

	/// <summary>
	/// Runs once, from the first OnEnable. If the loader object is missing, it logs a warning and
	/// destroys this component, and inied stays false.
	/// </summary>
	void Init()
	{
		imageLocalPath = Application.persistentDataPath + "/ImageCache/";
		ContentSizeFitter cont = GetComponent<ContentSizeFitter>();
		// Preferred size on both axes lets the RectTransform follow the image's preferred size, so
		// each new sprite resizes the button.
		cont.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
		cont.verticalFit = ContentSizeFitter.FitMode.PreferredSize;

		_Button = GetComponent<Button>();
		_Button.onClick.AddListener(() =>
		{
			if (_Current != null)
			{
				_Current.Click();
			}
		});

		var obj = GameObject.Find("CYYGAMES_INIT");
		if (obj)
		{
			_BRATALORGamesInit = obj.GetComponent<BRATALORGamesInit>();
			// Unsubscribed in OnDestroy so the persistent loader keeps no reference to a destroyed
			// ad.
			_BRATALORGamesInit.OnLoadJsonComplete += _BRATALORGamesInit_OnLoadJsonComplete;
		}else
		{
			Debug.Log("警告：未找到 CYYGAMES_INIT 组件，请手动添加");
			Destroy(this);
			return;
		}
		inied = true;
	}

	void Update()
	{
		RefreshTime -= Time.deltaTime;
		if (RefreshTime <= 0)
		{
			RefreshTime = 30;
			Refresh();
		}
	}

	void _BRATALORGamesInit_OnLoadJsonComplete(object sender, EventArgs e)
	{
		Refresh();
	}

	void OnEnable()
	{
		if (!inied)
			Init();

		Refresh();
	}

	void OnDestroy()
	{
		if (_BRATALORGamesInit != null)
			_BRATALORGamesInit.OnLoadJsonComplete -= _BRATALORGamesInit_OnLoadJsonComplete;
	}

	void Refresh()
	{
		// StartCoroutine cannot run on an inactive object, so a timer or event firing while hidden
		// is ignored until OnEnable refreshes again.
		if (!gameObject.activeInHierarchy)
			return;

		if (_BRATALORGamesInit == null)
			return;

		// Null until the JSON list has loaded, or when the list is empty.
		var data = _BRATALORGamesInit.OnRefresh();

		if (data == null)
			return;

		var localPath = getImageLocalPath(data);
		// Null when the chosen image name is empty or resolves outside the cache folder; no image
		// is requested then.
		if (localPath == null)
			return;

		if (File.Exists(localPath))
		{
			StartCoroutine(LoadLocalImage(data));
		}else
		{
			StartCoroutine(DownloadImage(data));
		}
	}

	IEnumerator DownloadImage(AdData data)
	{
		var localPath = getImageLocalPath(data);
		if (localPath == null)
			yield break;
		// On a download error the coroutine just ends, so the previous sprite and _Current stay in
		// place.
		WWW _www = new WWW("http://cdn.example/Tuijian%2Ftupian%2F" + getImageName(data));
		yield return _www;
		if (!string.IsNullOrEmpty(_www.error))
			yield break;
		var texture = _www.texture;
		// The texture is re-encoded as PNG and stored under the ad's image name, whatever format
		// was downloaded.
		var pngData = texture.EncodeToPNG();
		File.WriteAllBytes(localPath, pngData);
		_Current = data;
		_Button.image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
		_Button.image.type = Image.Type.Simple;
	}

	IEnumerator LoadLocalImage(AdData data)
	{
		var localPath = getImageLocalPath(data);
		if (localPath == null)
			yield break;
		WWW _www = new WWW("file:///" + localPath);
		yield return _www;
		var texture = _www.texture;
		_Current = data;
		_Button.image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
		_Button.image.type = Image.Type.Simple;
	}

	/// <summary>
	/// Example: with the cache at ".../ImageCache/", the name "a.png" gives ".../ImageCache/a.png",
	/// while "../a.png" resolves one level up, fails the prefix test and returns null.
	/// </summary>
	string getImageLocalPath(AdData _data)
	{
		string name = getImageName(_data);
		if (string.IsNullOrEmpty(name))
			return null;
		string basePath = Path.GetFullPath(imageLocalPath);
		// Adds a trailing separator so the prefix test cannot match a sibling folder such as
		// "ImageCacheX".
		if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) && !basePath.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
			basePath += Path.DirectorySeparatorChar;
		string fullPath = Path.GetFullPath(Path.Combine(basePath, name));
		if (!fullPath.StartsWith(basePath, StringComparison.Ordinal))
			return null;
		return fullPath;
	}

	string getImageName(AdData _data)
	{
		switch(_Type)
		{
			case BRATALORAdType.Banner:
				return _data.imageBanner;
			case BRATALORAdType.Full:
				return _data.imageFull;
			case BRATALORAdType.Trigger:
				return _data.image;
		}
		return _data.image;
	}
}
