/*
 * Loads the cross-promotion ad list and keeps it across scenes. The first instance survives scene
 * loads and, one second later, downloads the JSON file for _PlatformType; later instances destroy
 * themselves. The list is parsed, the entry whose gameKey equals _GAMEKEY is removed, and the raw
 * text is saved to PlayerPrefs. If parsing throws, the last saved text is parsed instead. Either
 * way OnLoadJsonComplete fires, and Ad components then call OnRefresh for a weighted random entry.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public enum BRATALORAdType
{
	Banner,Full,Trigger
}

public enum PlatformType
{
	PC,
	Android,
	IOS,
	WP8,
	WIN8
}

public class BRATALORGamesInit : MonoBehaviour
{
	/// <summary>
	/// PlayerPrefs key for the last JSON text that parsed without an exception.
	/// </summary>
	private const string ObdaVioAd_File = "_ObdaVioAd_AdData";

	public string _GAMEKEY;
	public PlatformType _PlatformType;

	/// <summary>
	/// First instance to run Start; any later instance compares against it and destroys its own
	/// object.
	/// </summary>
	private static BRATALORGamesInit _BRATALORGamesInit;
	private AdDataArray _AdDataArray;

	public event EventHandler OnLoadJsonComplete;

	void Start()
	{
		try
		{
			if (!Directory.Exists(Application.persistentDataPath + "/ImageCache/"))
			{
				Directory.CreateDirectory(Application.persistentDataPath + "/ImageCache/");
			}
		}
		catch (Exception)
		{
		}

		if (_BRATALORGamesInit == null)
		{
			_BRATALORGamesInit = this;
			DontDestroyOnLoad(this.gameObject);
			Invoke("DelayStart", 1);
		}else
		{
			DestroyObject(gameObject);
		}
	}

	void DelayStart()
	{
		string surl = "http://cdn.example/Tuijian%2Fpeizhi%2F";
		// PC, and any value not listed, falls to the default "recommd.json".
		switch (_PlatformType)
		{
			case PlatformType.Android:
				surl += "recommd_Android.json";
				break;
			case PlatformType.IOS:
				surl += "recommd_IPhone.json";
				break;
			case PlatformType.WP8:
				surl += "recommd_Win_8_1.json";
				break;
			case PlatformType.WIN8:
				surl += "recommd_Win_Store_8_1.json";
				break;
			default:
				surl += "recommd.json";
				break;
		}
		StartCoroutine(DownloadJson(surl));
	}

	/// <summary>
	/// Weighted pick: with widths 3 and 1 the total is 4 and rand is 0–3. Values 0–2 go negative at
	/// the first entry (rand − 3 &lt; 0), and 3 reaches the second, so odds are 3:1.
	/// </summary>
	public AdData OnRefresh()
	{
		if (_AdDataArray == null || _AdDataArray.Ads.Count <= 0)
			return null;

		int total = 0;
		foreach (var item in _AdDataArray.Ads)
		{
			total += item.width;
		}

		int rand = new System.Random().Next(total);

		int iselect = 0;
		for (iselect = 0; iselect < _AdDataArray.Ads.Count; iselect++)
		{
			rand -= _AdDataArray.Ads[iselect].width;
			if (rand < 0)
			{
				break;
			}
		}
		return _AdDataArray.Ads[iselect];
	}

	IEnumerator DownloadJson(string surl)
	{
		WWW _www = new WWW(surl);
		yield return _www;
		// Empty text, as from a failed request, leaves the list unchanged and raises no event.
		var result = _www.text;
		if (!string.IsNullOrEmpty(result))
		{
			try
			{
				_AdDataArray = JsonUtility.FromJson<AdDataArray>(result);

				var _self = _AdDataArray.Ads.Find(e => e.gameKey == _GAMEKEY);
				// When no entry matches, Find returns null and Remove(null) removes nothing.
				_AdDataArray.Ads.Remove(_self);

				//保存
				PlayerPrefs.SetString(ObdaVioAd_File, result);
				// Saved only after parsing and filtering succeed, so the fallback below reads the
				// last good text.
				PlayerPrefs.Save();
			}catch (Exception)
			{
				result = PlayerPrefs.GetString(ObdaVioAd_File);
				_AdDataArray = JsonUtility.FromJson<AdDataArray>(result);
			}

			if (OnLoadJsonComplete != null)
			{
				OnLoadJsonComplete(this, EventArgs.Empty);
			}
		}
	}
}
