using UnityEngine;

public class AIController : MonoBehaviour {


	PathMoveController _MoveController;
	// Use this for initialization
	void Start () {
		_MoveController = gameObject.AddComponent<PathMoveController> ();
		_MoveController.PathName = "AI Paths";
		_MoveController.Speed = Random.Range (10, 20);
	}

	void Update() {
		// Speed grows by 0.5 per second and is capped at 80, so a car starting at 10 reaches the
		// cap after 140 seconds.
		_MoveController.Speed += Time.deltaTime *0.5f;
		_MoveController.Speed = Mathf.Min (_MoveController.Speed, 80);
	}
	//Ai Die
	void OnDie(){
		//Disable AI script and movementcontroller
		_MoveController.enabled = false;
		enabled = false;
	}
}
