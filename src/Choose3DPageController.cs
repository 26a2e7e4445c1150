/*
 * Runs a car-selection screen. Each frame, every car in the list eases toward a row position and
 * scale set by the selected index, and the selected car spins. Left and right move the index
 * within the list's bounds. Buy spends coins to unlock the shown car, and play saves the index and
 * starts gameplay. Update relies on _currentInfo, which OnPageEnter sets first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Choose3DPageController : MonoBehaviour {

	public Material _material;
	public GameObject _btn_Buy;
	public GameObject _btn_Play;
	public Text _BuyText;
	public CoinUIController _CoinUIController;
	public Camera _Camera;

	public List<CarInfo> cars;

	CarInfo _currentInfo;
	/// <summary>
	/// Index into cars of the shown car, kept between 0 and cars.Count-1 by OnLeft and OnRight.
	/// </summary>
	int current = 0;

	bool first = true;

	void UpdateText(){
		if (UserGameData._UserGameData.CheckLock (_currentInfo.Type)) {
			_btn_Buy.gameObject.SetActive (true);
			_btn_Play.gameObject.SetActive (false);
			_BuyText.text = string.Format ("{0}", _currentInfo.UnLockCoin);
		} else {
			_btn_Buy.gameObject.SetActive (false);
			_btn_Play.gameObject.SetActive (true);
		}
	}

	void Update () {
		for (int i = 0; i < cars.Count; i++) {
			// Moves each car a deltaTime/0.2 fraction of the way toward x=(current-i)*30, so with
			// current=2 car 0 heads to x=60.
			cars[i].transform.position += (new Vector3((current-i)*30,0,0) - cars [i].transform.position) *Time.deltaTime/0.2f;
			if (current == i) {
				cars [i].transform.localScale += (new Vector3 (5f, 5f, 5f) - cars [i].transform.localScale) * Time.deltaTime / 0.2f;
			} else {
				cars [i].transform.localScale += (new Vector3 (2f, 2f, 2f) - cars [i].transform.localScale) * Time.deltaTime / 0.2f;
			}
		}
		_currentInfo.transform.Rotate (Vector3.up * Time.deltaTime * 10f);
	}





	public void OnPageEnter(){
		this.gameObject.SetActive (true);
		// The saved index is applied to the list sorted by Type, so it is only meaningful after
		// the one-time sort below.
		current = UserGameData._UserGameData.CurrentCarIndex;
		if (first) {
			first = false;
			// Sorting and adding ViewController happen only on the first entry, so repeated
			// entries do not add duplicate components.
			cars = cars.OrderBy (e => e.Type).ToList ();
			for (int i = 0; i < cars.Count; i++) {
				ViewController viewController = cars [i].gameObject.AddComponent<ViewController> ();
				viewController._material = _material;
			}
		}
		_currentInfo = cars [current];
		UpdateText ();
	}

	public void OnPageExit(){
		this.gameObject.SetActive (false);
	}

	public void OnLeft(){
		current--;
		current = Mathf.Max (0, current);
		_currentInfo = cars [current];
		UpdateText ();
	}

	public void OnRight(){
		current++;
		current = Mathf.Min (cars.Count-1, current);
		_currentInfo = cars [current];
		UpdateText ();
	}

	public void OnBuy(){
		// When coins fall short, nothing is spent and the coin display shows an error.
		if (UserGameData._UserGameData.Coin >= _currentInfo.UnLockCoin) {
			_currentInfo.gameObject.GetComponent<ViewController> ().UnLock ();
			UserGameData._UserGameData.Coin -= _currentInfo.UnLockCoin;
			UserGameData._UserGameData.UnLock (_currentInfo.Type);
			UserGameData._UserGameData.SaveData ();
			UpdateText ();
			AudioManager.PlayAudio (ResourceManager._ResourceManager.chooseCarClip);
		} else {
			_CoinUIController.TextError ();
			AudioManager.PlayAudio (ResourceManager._ResourceManager.chooseCarErrorClip);
		}
	}

	public void OnPlay(){
        UserGameData._UserGameData.CurrentCarIndex = current;
		UserGameData._UserGameData.SaveData ();
        SceneManagerController._Controller.GamePlay();
	}

	public void OnClosed(){
		SceneManagerController._Controller.GameHome();
    }
}
