/*
 * Sends a car along "Line Paths" at a random whole speed from 20 to 39; OnDie stops its movement
 * and this script.
 */
using UnityEngine;

public class LineAIController : MonoBehaviour {
	PathMoveController _MoveController;

	void Start () {
		_MoveController = gameObject.AddComponent<PathMoveController> ();  
		_MoveController.PathName = "Line Paths";
		_MoveController.Speed = Random.Range (20, 40);
	}

	void OnDie(){
		//Disable AI script and movementcontroller
		_MoveController.enabled = false;
		enabled = false;
	}
}
