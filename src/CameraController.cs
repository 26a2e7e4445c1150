/*
 * Holds four scene object references named for the screen sides and has no behaviour.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	public GameObject Left;
	public GameObject Right;
	public GameObject Top;
	public GameObject Down;
}
