/*
 * Switches between the game's screens and is reached through the static _Controller. GameHome,
 * GamePlay, GameOver and ChooseCar each toggle the 3D menu, environment, car-choice and play
 * objects, and tell the 2D menu which page to show. Start sets the saved music volume, plays the
 * background clip and opens Home. GamePlay stops the music; GameOver restarts it and tries to show
 * a Unity Ads ad first.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;

public class SceneManagerController : MonoBehaviour 
{
    public static SceneManagerController _Controller{ get; private set; }
    public GameObject _3DMeunPage;
    public DispatchSystem _3DPlay;
    public GameObject _Environment;
    public GameObject _UnityFreeCoin;
    //gui
    public Choose3DPageController _Choose3DPageController;
    public MenuPageController _2DMenuPage;

    void Start()
    {
        // Assigned in Start, so _Controller is null until this Start has run.
        _Controller = this;
        AudioManager.SetMusicValume(UserGameData._UserGameData.MusicValume);
        AudioManager.PlayMusic(ResourceManager._ResourceManager.backgroundClip);
        GameHome();
    }
    public void GamePlay()
    {
        AudioManager.StopMusic(ResourceManager._ResourceManager.backgroundClip);
        // Clears per-run data such as the score before the play view is entered.
        OneGameData.Clear();
        _Choose3DPageController.OnPageExit();
        _Environment.SetActive(true);
        _3DMeunPage.SetActive(false);
        _2DMenuPage.ShowPage(MenuPageController.Page.Play);
       
        _3DPlay.OnPageEnter();
    }
    public void GameHome()
    {
        _Choose3DPageController.OnPageExit();
        _Environment.SetActive(true);
        _3DMeunPage.SetActive(true);
        _UnityFreeCoin.SetActive(true);
        // Leaving play for the home screen passes false to OnPageExit; GameOver passes true.
        _3DPlay.OnPageExit(false);
        _2DMenuPage.ShowPage(MenuPageController.Page.Home);
    }
    public void GameOver()
    {
        ShowAd();
        AudioManager.PlayMusic(ResourceManager._ResourceManager.backgroundClip);
        _3DPlay.OnPageExit(true);
        _2DMenuPage.ShowPage(MenuPageController.Page.Over);
    }
    public void ChooseCar()
    {
        _3DPlay.OnPageExit(false);
        _Choose3DPageController.OnPageEnter();
        _Environment.SetActive(false);
        _3DMeunPage.SetActive(false);
        _2DMenuPage.ShowPage(MenuPageController.Page.Choose);
    }
    public void OnRateUs()
    {
        PlatformTools.OnRateUs();
    }
    /// <summary>
    /// unity 广告
    /// </summary>
    public void ShowAd()
    {
        // If no ad is ready, GameOver simply continues without one.
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }

    static Action ShowVideoAdCallBack;
    public static void SetShowVideoAdCallBack(Action action)
    {
        // Stores a single callback, replacing any set before.
        ShowVideoAdCallBack = action;
    }
}
