/*
 * One ad entry parsed by JsonUtility; width is its relative weight in BRATALORGamesInit.OnRefresh.
 */
using System;
using UnityEngine;

[Serializable]
public class AdData
{
	public String storeHttp;
	public string image;
	public string imageBanner;
	public string imageFull;
	public string gameKey;
	public int width;

	public void Click()
	{
		Application.OpenURL(storeHttp);
	}
}
