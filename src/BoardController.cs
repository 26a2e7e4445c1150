/*
 * Spawns a board that moves along "Line Paths" carrying one randomly chosen pedestrian, who dances
 * until OnDie. OnDie plays the death animation and stops both the movement and this script.
 */
using UnityEngine;


public class BoardController : MonoBehaviour {

	public Object[] pedestriansObject;
	PathMoveController _MoveController;
	Animator _Animator;
	// Use this for initialization
	void Start () {
		_MoveController = gameObject.AddComponent<PathMoveController> ();
		_MoveController.PathName = "Line Paths";
		_MoveController.Speed = Random.Range (10, 20);

		// pedestriansObject must not be empty. The int form of Random.Range excludes its upper
		// bound, so the index runs from 0 to Length-1.
		GameObject people = Instantiate (pedestriansObject[Random.Range(0,pedestriansObject.Length)])as GameObject;
		people.transform.parent = transform;
		people.transform.localEulerAngles = new Vector3 (0, -90, 0);
		people.transform.localScale = new Vector3 (1, 1, 1);
		people.transform.localPosition = new Vector3 (0, 0.88f, 0);
		_Animator = transform.GetComponentInChildren<Animator> ();
		_Animator.SetBool ("SexyDance", true);
		Debug.DebugBreak ();
	}
	void OnDie(){
		_Animator.SetBool ("Death_b", true);
		_MoveController.enabled = false;
		enabled = false;
	}
}
