/*
 * Once the splash screen has ended, starts loading "LoopDrive" asynchronously and removes itself
 * so the load is started only once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingController : MonoBehaviour {

	void Update () {
		
		if (Application.isShowingSplashScreen)
		{  
			return;
		}
		SceneManager.LoadSceneAsync("LoopDrive");
		Destroy (this);
	}
}
