/*
 * Places a fresh set of normal coins each time anything enters this trigger.
 */
using UnityEngine;

public class EndPointController : MonoBehaviour {
	public DispatchSystem _DispatchSystem;
	void OnTriggerEnter (Collider other)
	{
		_DispatchSystem.CreateNormalCoin ();

	}
}
