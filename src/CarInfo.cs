/*
 * Per-car settings set in the inspector; DispatchSystem sorts the cars by Type before spawning
 * them.
 */
using UnityEngine;

public class CarInfo : MonoBehaviour {

	public int Type = 0;
	public int Lift=0;
	public int UnLockCoin = 100;
	public float SpeedNormal = 10.0f;
	public float MinSpeed = 5.0f;
	public float MaxSpeed = 20.0f;
	public float Accelerator = 1.0f;
	public float Brakes = 1.0f;
}
