/*
 * Moves a bonus coin along "Line Paths" while spinning its "Coin" child. Any trigger contact plays
 * a clip, destroys the coin, adds 10 coins and saves the user data.
 */
using UnityEngine;

public class CoinController : MonoBehaviour {
	PathMoveController _MoveController;
	// Use this for initialization
	void Start () {
		_MoveController = gameObject.AddComponent<PathMoveController> ();
		_MoveController.PathName = "Line Paths";
		_MoveController.Speed = Random.Range (10, 15);
		_transform = transform.FindChild ("Coin");
	}
	void OnTriggerEnter(Collider other){
		AudioManager.PlayAudio(ResourceManager._ResourceManager.bigCoinClip);
		// Destroy takes effect at the end of the frame, so the reward lines below still run.
		OnDie ();
		UserGameData._UserGameData.Coin += 10;
		UserGameData._UserGameData.SaveData ();
	}
	Transform _transform;
	void Update(){
		_transform.Rotate (new Vector3(0, 0, Time.deltaTime*100));
	}
	void OnDie(){
		Destroy(this.gameObject);
	}
}
