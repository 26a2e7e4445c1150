/*
 * Runs one race. OnPageEnter clears earlier spawns, places the player car and starts a countdown.
 * Three seconds later OnStart enables the pedals and schedules timed spawns of cars, coins,
 * pedestrians and boards at the AI point. OnPageExit cancels every schedule and freezes all path
 * movers below this object. Spawns are parented here so that both page methods can reach them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
public class DispatchSystem : MonoBehaviour {

	/// <summary>
	/// CreateAI stops its schedule on the call that takes circleCarCount above this value; starting
	/// from zero, that is the sixth car.
	/// </summary>
	const int maxCircleCarCount = 5;
	public Object CutDownObj;
	public Object Brake;
	const float carScale = 2.5f;
	const float roleScale = 5.0f;
	//Object
	public Object CoinObject;
	public Object NormalCoinObject;
	public List<CarInfo> carsObject;
	public Object[] pedestriansObject;
	public Object[] boardObject;
	int circleCarCount;
	//Point
	public Transform playerPointTransform;
	public Transform aiPointTransform;
	public Transform[] coinPointTransform;
	//Control
	public PressedBtnController _AcceleratorBtton;
	public PressedBtnController _BrakesButton;
	//Player
	GameObject playerGameObject;

	void CreateCoin()
	{
		GameObject cob = Instantiate (CoinObject, aiPointTransform.position, aiPointTransform.localRotation) as GameObject;
		cob.transform.parent = transform;
	}
	public void CreateNormalCoin()
	{
		// Makes one coin per coin point; each coin is created at the AI point and then moved onto
		// its own point's position.
		foreach (Transform t in coinPointTransform) {

			GameObject cob = Instantiate (NormalCoinObject, aiPointTransform.position, aiPointTransform.localRotation) as GameObject;
			cob.transform.parent = transform;
			cob.transform.position = t.position;
		}
	}
	void CreatePlayer(int index)
	{
		playerGameObject = Instantiate(carsObject[index].gameObject,playerPointTransform.position,playerPointTransform.localRotation) as GameObject;
		playerGameObject.transform.parent = transform;
		playerGameObject.name = "Player";
		playerGameObject.transform.localScale = new Vector3 (carScale, carScale, carScale);
	
		// The buttons are reset and retargeted here, but Run is called only later in DoPlayer,
		// after the countdown.
		_AcceleratorBtton.Reset ();
		_AcceleratorBtton.target = playerGameObject;
		_AcceleratorBtton.methodName = "StepOnAccelerator";
		_BrakesButton.Reset ();
		_BrakesButton.target = playerGameObject;
		_BrakesButton.methodName = "StepOnBrakes";

	}
	void DoPlayer()
	{
		_AcceleratorBtton.Run ();
		_BrakesButton.Run ();

		UserController uc = playerGameObject.AddComponent<UserController>();
		uc._Brake = Brake;
	}
	void CreateAI()
	{
		circleCarCount++;

		// Starting at 1 skips the player's car at index 0, so the list needs at least two cars.
		int index = UnityEngine.Random.Range (1, carsObject.Count );

		GameObject cob = Instantiate(carsObject[index].gameObject,aiPointTransform.position,aiPointTransform.localRotation) as GameObject;
		// Even counts get AIController and odd counts get ReverseAIController, so the first car
		// (count 1) is a reverse car.
		if (circleCarCount % 2 == 0) {
			cob.AddComponent<AIController> ();
		} else {
			cob.AddComponent<ReverseAIController> ();
		}

		cob.transform.parent = transform;
		cob.transform.localScale = new Vector3 (carScale, carScale, carScale);
		if (circleCarCount > maxCircleCarCount) {
			CancelInvoke("CreateAI");
			CancelInvoke("CreateReverseAI");
		}
	}
	void CreateLineAI()
	{
		int index = UnityEngine.Random.Range (1, carsObject.Count );

		GameObject cob = Instantiate(carsObject[index].gameObject,aiPointTransform.position,aiPointTransform.localRotation) as GameObject;
		cob.AddComponent<LineAIController> ();

		cob.transform.parent = transform;
		cob.transform.localScale = new Vector3 (carScale, carScale, carScale);
	}
	void CreatePedestrian()
	{
		int index = UnityEngine.Random.Range (0, pedestriansObject.Length );
		
		GameObject cob = Instantiate(pedestriansObject[index],aiPointTransform.position,aiPointTransform.localRotation) as GameObject;
		cob.AddComponent<PedestrianController> ();

		cob.transform.parent = transform;
		cob.transform.localScale = new Vector3 (roleScale, roleScale, roleScale);
	}
	void CreateBoard()
	{
		int index = UnityEngine.Random.Range (0, boardObject.Length );
		
		GameObject cob = Instantiate(boardObject[index],aiPointTransform.position,aiPointTransform.localRotation) as GameObject;
		
		cob.transform.parent = transform;
		cob.transform.localScale = new Vector3 (roleScale, roleScale, roleScale);
	}
	void OnStart()
	{

		DoPlayer ();
		// Arguments are the first delay and the repeat interval in seconds; for example, line cars
		// start at 1 s and repeat every 10 s, and boards start at 30 s and repeat every 60 s.
		InvokeRepeating ("CreateLineAI", 1f, 10);
		InvokeRepeating ("CreateAI", 10, 80);
		InvokeRepeating ("CreateCoin", 10, 30);
		InvokeRepeating ("CreatePedestrian", 20, 40);
		InvokeRepeating ("CreateBoard", 30, 60);
	}
	public void OnPageEnter()
	{
		Instantiate (CutDownObj);
		//按CarInfo排序，以便读取 机器人车辆可用
		carsObject = carsObject.OrderBy (e => e.Type).ToList ();
		// count is read once, and Unity removes destroyed children at the end of the frame, so the
		// indices stay valid throughout the loop.
		int count = transform.childCount;
		for (int i = 0; i < count; i++) {
			DestroyObject(transform.GetChild(i).gameObject);
		}
		gameObject.SetActive (true);

		CreatePlayer (UserGameData._UserGameData.CurrentCarIndex);
		// Moves the player's car to index 0 so the AI spawns, which start at index 1, never pick
		// it; for example, index 2 in [A,B,C,D] gives [C,A,B,D].
		CarInfo c = carsObject [UserGameData._UserGameData.CurrentCarIndex];
		carsObject.RemoveAt (UserGameData._UserGameData.CurrentCarIndex);
		carsObject.Insert (0, c);
		Invoke ("OnStart", 3.0f);
	}
	public void OnPageExit(bool visable)
	{
		// With no argument, CancelInvoke stops every scheduled spawn as well as a pending OnStart.
		CancelInvoke ();
		gameObject.SetActive (visable);
		PathMoveController[] pathMoveControllers = transform.GetComponentsInChildren<PathMoveController>();
		foreach (PathMoveController pmc in pathMoveControllers) {
			pmc.enabled = false;	
		}
	}
}
