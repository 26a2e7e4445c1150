/*
 * Keeps player progress as one lazily loaded instance stored as JSON in PlayerPrefs. The first
 * access reads it back, or creates defaults with music on, 500 coins and car 0 unlocked; SaveData
 * writes it out again.
 */
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class UserGameData {

	const string fileName = "___DashyCrashy_UserGameData";
	static UserGameData _userGameData;
	public static UserGameData _UserGameData
	{
		get{
			if(_userGameData==null){
				string json = PlayerPrefs.GetString(fileName);
				// An empty or missing string means nothing has been saved yet, which leads to the
				// defaults.
				if(!string.IsNullOrEmpty(json)){
					_userGameData = JsonUtility.FromJson<UserGameData>(json);
				}else
				{
					_userGameData = new UserGameData();
					_userGameData.MusicValume = true;
					_userGameData.Coin = 500;
					_userGameData.BestScore = 0;
					_userGameData.cars = new List<int>(){0};
				}
			}
			return _userGameData;
		}
	}
	public void SaveData()
	{
		string json = JsonUtility.ToJson (this);
		PlayerPrefs.SetString (fileName, json);
		PlayerPrefs.Save ();
	}
	public int _LastFreeCoinYear;
	public int _LastFreeCoinMonth;
	public int _LastFreeCoinDay;
	public int AppLanuncher;
	public bool RateUs;
	public bool MusicValume;
	public int CurrentCarIndex;
	public int Coin;
	public int BestScore;
	public int GameCount;
	public List<int> cars;

	public void UnLock(int type)
	{
		// Adds a type only if it is not already in cars, so UnLock never creates duplicates.
		if (!CheckLock (type))
			return;
		cars.Add (type);
	}
	public bool CheckLock(int type)
	{
		return !cars.Contains (type);
	}
	public bool SetBestScore(int score)
	{
		// Keeps only a strictly higher score and returns whether the best score changed.
		if(BestScore<score)
		{
			BestScore = score;
			return true;
		}
		return false;
	}
}
