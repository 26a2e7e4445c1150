/*
 * Counts app launches and, unless the player has already rated, shows the rate panel one second
 * after every fifth launch. OnRate opens the store page and records the time. When focus returns,
 * an absence longer than three seconds counts as a rating: it grants 500 coins, hides the panel
 * and sets RateUs so later launches destroy this object. A shorter absence shows a cancel toast.
 */
using UnityEngine;
using System;

public class RateUsController : MonoBehaviour
{
    public GameObject Panel;
    void Start()
    {
        // The count is saved before the check, so the panel appears on launches 5, 10, 15 and so
        // on.
        UserGameData._UserGameData.AppLanuncher++;
        UserGameData._UserGameData.SaveData();
        if (UserGameData._UserGameData.RateUs)
        {
            DestroyObject(gameObject);
        }else
        {
            if(UserGameData._UserGameData.AppLanuncher % 5 == 0)
            {
                Invoke("ShowRate", 1);
            }
        }
    }
    void ShowRate()
    {
        Panel.gameObject.SetActive(true);
    }
    /// <summary>
    /// Time OnRate was pressed; rating marks that the next focus gain should be judged.
    /// </summary>
    DateTime now;
    bool rating;
    void OnApplicationFocus(bool focus)
    {
        if(focus && rating)
        {
            // Example: returning after 2 seconds shows the cancel toast, and rating is cleared so
            // later focus changes are ignored until OnRate is pressed again.
            if ((DateTime.Now.Subtract(now).TotalSeconds > 3))
            {
                UserGameData._UserGameData.RateUs = true;
                UserGameData._UserGameData.Coin += 500;
                Panel.gameObject.SetActive(false);
                UserGameData._UserGameData.SaveData();
                ToastCanvasController.Show("Got 500 coins");
            }else
            {
                ToastCanvasController.Show("You Cancaled");
            }
            rating = false;
        }
    }
    public void OnRate()
    {
        now = DateTime.Now;
        rating = true;
        PlatformTools.OnRateUs();
    }
}
