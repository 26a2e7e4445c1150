/*
 * A stationary coin whose "Coin" child spins slowly. Any trigger contact plays a clip, destroys
 * the coin, adds one coin and saves the user data.
 */
using UnityEngine;

public class NormalCoinController : MonoBehaviour {
	Transform _transform;

	void Start () {
		_transform = transform.FindChild ("Coin");
	}
	void Update(){
		_transform.Rotate (new Vector3(0, 0, Time.deltaTime*20));
	}
	void OnTriggerEnter(Collider other){
		AudioManager.PlayAudio(ResourceManager._ResourceManager.normalCoinClip);
		OnDie ();
		UserGameData._UserGameData.Coin += 1;
		UserGameData._UserGameData.SaveData ();
	}

	void OnDie(){
		Destroy(this.gameObject);
	}
}
