/*
 * Each trigger entry adds one to the race score, updates and saves the best score, and lights
 * _Light until the collider leaves.
 */
using UnityEngine;

public class MidpointController : MonoBehaviour {
	public GameObject _Light;
	void OnTriggerEnter(Collider other)
	{
		OneGameData.Score ++;
		UserGameData._UserGameData.SetBestScore (OneGameData.Score);
		UserGameData._UserGameData.SaveData ();
		_Light.SetActive (true);
	}
	void OnTriggerExit(Collider other)
	{
		_Light.SetActive (false);
	}
}
