using UnityEngine;
using UnityEngine.Advertisements;

public class QuitMessageController : MonoBehaviour
{
    public GameObject Panel;
    // Update is called once per frame
    void Update()
    {
        // Escape is also the Android back button. It toggles the quit panel.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Panel.SetActive(!Panel.activeSelf);
        }
    }
    
    /// <summary>
    /// 退出应用
    /// </summary>
    public void OnQuitApplication()
    {
        print("OnQuitApplication");
        Application.Quit();
    }
}
