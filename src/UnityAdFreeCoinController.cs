/*
 * Shows the free-coin button only while the "rewardedVideo" Unity Ads placement is ready. A click
 * plays that video, and HandleShowResult grants and saves 500 coins and hides this object when it
 * finishes. Skipped or failed results only show a toast.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdFreeCoinController : MonoBehaviour
{
    public GameObject _Button;

    // Update is called once per frame
    void Update()
    {
        // Checked every frame so the button appears as soon as a video becomes available.
        _Button.SetActive(Advertisement.IsReady("rewardedVideo"));
    }
    /// <summary>
    /// 显示视频
    /// </summary>
    public void OnClick()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {

            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }
    /// <summary>
    /// 显示结果
    /// </summary>
    /// <param name="result">Result.</param>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                UserGameData._UserGameData.Coin += 500;
                UserGameData._UserGameData.SaveData();

                // Hides this whole object, not just _Button, so its Update stops until something
                // reactivates it.
                this.gameObject.SetActive(false);

                ToastCanvasController.Show("Got 500 coins");
                break;
            case ShowResult.Skipped:
                ToastCanvasController.Show("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                ToastCanvasController.Show("The ad failed to be shown.");
                break;
        }
    }
}
