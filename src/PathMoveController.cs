using UnityEngine;

public class PathMoveController : MonoBehaviour {


	public string PathName;
	public float Speed;
	public bool  InitInFirstPath = false;  
	PathAction currentPath;
	CarInfo _CarInfo;
	void Start () {
		// PathName must name an object with a PathAction on it, otherwise there is no node to head
		// for.
		GameObject firstPath = GameObject.Find (PathName);
		currentPath = firstPath.GetComponent<PathAction> ();
		// With InitInFirstPath set, the mover snaps onto the first node and heads for the second.
		if (InitInFirstPath && currentPath != null) {
			transform.position = currentPath.transform.position;
			currentPath = currentPath._nextPathAction;
		}
		transform.LookAt (currentPath.transform);
	}

	// Update is called once per frame
	void Update () {
		//Move smoothly
		transform.Translate (new Vector3 (0, 0, Time.deltaTime * Speed));
		//Find and direction from forward direction & line(origin to origin)
		Vector3 forward = transform.TransformDirection (Vector3.forward);
		Vector3 toOther = currentPath.transform.position - transform.position;
		//check dot from forward direction & point(origin) 
		if (Vector3.Dot (forward, toOther) < 0 || Vector3.Distance (transform.position, currentPath.transform.position) < Time.deltaTime * Speed * 2) {
			//Look at Mediate point
			currentPath = currentPath._nextPathAction;
			// At the end of the chain the whole object is destroyed, not just this component.
			if(currentPath == null){
				DestroyObject(this.gameObject);
				return;
			}
			transform.LookAt (currentPath.transform.position);
		}
	}

}
