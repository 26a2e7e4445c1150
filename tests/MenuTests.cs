using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	[Fact]
	public void NewSaveDefaultsAndItsRules()
	{
		Game.Start();
		var save = Game.Save;
		Assert.Equal((500, true, 0), (save.Coin, save.MusicValume, save.BestScore));
		Assert.Equal(new[] { 0 }, save.cars);
		// SetBestScore is true only for a score above the saved best: 3 against 0 passes, 3
		// against 3 does not and leaves 3.
		Assert.True(save.SetBestScore(3));
		Assert.False(save.SetBestScore(3));
		Assert.Equal(3, save.BestScore);
		save.UnLock(2);
		save.UnLock(2);
		Assert.Equal(new[] { 0, 2 }, save.cars);
	}

	[Fact]
	public void ChoosePageStepsThroughCarsByTypeAndPlaysTheChosenOne()
	{
		Game.Start();
		Game.Save.UnLock(1);
		Game.Save.CurrentCarIndex = 1;
		Game.Do("click Cars", "click Close");
		Assert.Contains("Rate", Game.Buttons);
		Game.Do("click Cars", "wait 1");
		var cars = Game.Get<Choose3DPageController>("Choose3D").cars;
		Assert.Equal(new[] { 0, 1, 2 }, cars.Select(c => c.Type));
		Assert.Equal(new[] { "Left", "Right", "Play", "Close" }, Game.Buttons);
		// Car 1, the current one, sits at x 0 scaled to 5, while its neighbours stand 30 away
		// scaled to 2.
		Assert.Equal(new[] { 30.0, 0, -30 }, cars.Select(c => System.Math.Round(c.transform.position.x)));
		Assert.Equal(new[] { 2.0, 5, 2 }, cars.Select(c => System.Math.Round(c.transform.localScale.x)));
		Game.Do("click Right", "click Right");
		Assert.Equal("1000", Game.Text("Price"));
		// Car 2 is the only one still locked, so the price and the Locked material show the
		// chooser now points at it.
		Assert.Equal("Locked", cars[2].GetComponent<MeshRenderer>().material.name);
		Game.Do("click Left");
		Assert.Contains("Play", Game.Buttons);
		Game.Do("click Left", "click Left", "click Right", "click Play");
		Assert.Equal(1, Game.Save.CurrentCarIndex);
		Assert.Equal(1, Game.Find("Player").GetComponent<CarInfo>().Type);
	}

	[Fact]
	public void BuyingUnlocksWithEnoughCoinsOnly()
	{
		Game.Start();
		Game.Do("click Cars", "wait 0.1", "click Right", "click Buy");
		Assert.Equal("200", Game.Text("Coin"));
		Assert.Contains("play chooseCar", Game.Log);
		Assert.Contains("Play", Game.Buttons);
		Assert.Equal("Van", Game.Get<Choose3DPageController>("Choose3D").cars[1].GetComponent<MeshRenderer>().material.name);
		Game.Do("click Right", "click Buy");
		Assert.Equal("200", Game.Text("Coin"));
		Assert.Contains("play chooseCarError", Game.Log);
		// Car 2's 1000 is more than the 200 left, so the purchase fails, coins stay at 200 and the
		// coin text's error flag is raised for under 0.2 seconds.
		Assert.True(Game.Get<Animator>("Coin").GetBool("TextError"));
		Game.Do("wait 0.2");
		Assert.False(Game.Get<Animator>("Coin").GetBool("TextError"));
		Game.Start(false);
		Assert.Equal((200, true), (Game.Save.Coin, Game.Save.cars.Contains(1)));
	}

	/// <summary>
	/// Counts active objects whose AudioSource loops, the tests' measure of music playing.
	/// </summary>
	static int MusicPlaying => Engine.Active.Count(o => o.GetComponent<AudioSource>()?.loop == true);

	[Fact]
	public void MusicToggleIsSavedAndSilencesEverything()
	{
		Game.Start();
		Assert.Equal(("MusicOn", 1), (Game.Get<Image>("Music").sprite.name, MusicPlaying));
		Game.Do("click Music");
		Assert.Equal(("MusicOff", 0), (Game.Get<Image>("Music").sprite.name, MusicPlaying));
		Game.ClearLog();
		Game.Do("click Cars");
		// With music off even the button click is silent, so nothing at all is played.
		Assert.DoesNotContain("play", Game.Log);
		Game.Start(false);
		Assert.Equal(("MusicOff", 0), (Game.Get<Image>("Music").sprite.name, MusicPlaying));
		Game.Do("click Music");
		Assert.Equal(("MusicOn", 1), (Game.Get<Image>("Music").sprite.name, MusicPlaying));
		Assert.True(Game.Save.MusicValume);
		AudioManager.PlayMusic(ResourceManager._ResourceManager.backgroundClip);
		// Asking for the background music while it already plays must not start a second looping
		// source.
		Game.Do("wait 0.1");
		Assert.Equal(1, MusicPlaying);
	}

	[Fact]
	public void ReleasingAButtonPlaysTheClickSound()
	{
		Game.Start();
		Game.Do("down Cars");
		Assert.DoesNotContain("btnClick", Game.Log);
		Game.Do("up Cars");
		Assert.Contains("play btnClick", Game.Log);
		Assert.Contains("Rate", Game.Buttons);
	}

	[Fact]
	public void ToastShowsAMessageForTwoSeconds()
	{
		Game.Start();
		ToastCanvasController.Show("hello");
		Game.Do("wait 1.9");
		Assert.Equal("hello", Game.Text("ToastText"));
		Game.Do("wait 0.2");
		Assert.Null(Game.Find("ToastText"));
	}

	[Fact]
	public void EveryFifthLaunchAsksForARatingThatPaysOnce()
	{
		for (int launch = 1; launch <= 10; launch++)
		{
			// Only the first launch is a new user; later ones count up the saved launch number,
			// and the panel appears only on the fifth.
			Game.Start(launch == 1);
			Game.Do("wait 1.1");
			Assert.Equal(launch == 5, Game.Find("RatePanel") != null);
			if (launch != 5)
				continue;
			// Focus lost and at once regained after RateNow counts as a cancel: the store link
			// opens but no coins are paid.
			Game.Do("click RateNow", "focus off", "focus on");
			Assert.Contains("open market://details?id=com.example.loopdrive", Game.Log);
			Assert.Equal("You Cancaled", Game.Text("ToastText"));
			Game.Do("click RateNow", "focus off");
			// Thread.Sleep passes wall-clock time and no game time, so the time away that pays
			// here is measured by a real clock; 3.1 seconds away pays 500 coins and closes the
			// panel.
			Thread.Sleep(3100);
			Game.Do("focus on");
			Assert.Equal(("Got 500 coins", "1000"), (Game.Text("ToastText"), Game.Text("Coin")));
			Assert.Null(Game.Find("RatePanel"));
		}
		Game.ClearLog();
		Game.Do("click Rate");
		Assert.Contains("open market://details?id=com.example.loopdrive", Game.Log);
	}

	[Fact]
	public void FreeCoinsPayForAFinishedVideoOnly()
	{
		Game.Start();
		Advertisement.ready = false;
		Game.Do("wait 0.1");
		Assert.DoesNotContain("FreeCoins", Game.Buttons);
		Advertisement.ready = true;
		Game.Do("wait 0.1");
		Advertisement.result = ShowResult.Skipped;
		Game.Do("click FreeCoins");
		Assert.Equal("The ad was skipped before reaching the end.", Game.Text("ToastText"));
		Advertisement.result = ShowResult.Failed;
		Game.Do("click FreeCoins");
		Assert.Equal(("The ad failed to be shown.", "500"), (Game.Text("ToastText"), Game.Text("Coin")));
		Advertisement.result = ShowResult.Finished;
		Game.Do("click FreeCoins");
		Assert.Equal(("Got 500 coins", "1000"), (Game.Text("ToastText"), Game.Text("Coin")));
		Assert.Contains("ad rewardedVideo", Game.Log);
		Assert.Null(Game.Find("FreeCoin"));
		Game.Do("click Cars", "click Close");
		Assert.Contains("FreeCoins", Game.Buttons);
	}

	[Fact]
	public void EscapeTogglesTheQuitPanelAndYesQuits()
	{
		Game.Start();
		Game.Do("keydown Escape", "keyup Escape");
		Assert.Contains("Yes", Game.Buttons);
		Game.Do("keydown Escape", "keyup Escape");
		Assert.DoesNotContain("Yes", Game.Buttons);
		Game.Do("keydown Escape", "keyup Escape", "click No");
		Assert.DoesNotContain("Yes", Game.Buttons);
		Game.Do("keydown Escape", "keyup Escape", "click Yes");
		Assert.True(Engine.quit);
		Assert.Contains("quit", Game.Log);
	}

	[Fact]
	public void ProgressSurvivesARestart()
	{
		Game.Start();
		Game.Do("click Music", "click Cars", "wait 0.1", "click Right", "click Buy", "click Play", "wait 3.1");
		Game.Find("Player").transform.position = Game.Find("Midpoint").transform.position;
		Game.Do("wait 0.1");
		Game.Start(false);
		Assert.Equal(("200", "Best Score : 1"), (Game.Text("Coin"), Game.Text("BestScore")));
		var save = Game.Save;
		// Two launches in AppLanuncher, music off and car 1 current all survive the restart, and
		// RateUs stays false as no rating was paid.
		Assert.Equal((1, false, 2, false), (save.CurrentCarIndex, save.MusicValume, save.AppLanuncher, save.RateUs));
		Assert.Equal(new[] { 0, 1 }, save.cars);
	}

	[Fact]
	public void EffectsScrollShakeAndKeepTheirObject()
	{
		Game.Start();
		var road = Game.Get<MeshRenderer>("Road").material;
		var offset = road.GetTextureOffset("_MainTex").y;
		Game.Do("wait 1");
		Assert.Equal(offset - 1, road.GetTextureOffset("_MainTex").y, 0.05);
		var logo = Game.Find("Logo").transform;
		var shaken = logo.localPosition;
		Game.Do("wait 0.1");
		Assert.NotEqual(shaken, logo.localPosition);
		Game.Do("wait 1.5");
		shaken = logo.localPosition;
		Game.Do("wait 1");
		// The logo moves between 1 and 1.1 seconds and is still from 2.6 seconds on.
		Assert.Equal(shaken, logo.localPosition);
		var kept = Game.Find("EventSystem");
		SceneManager.LoadSceneAsync("Loading");
		Game.Do("wait 0.01");
		Assert.Null(Game.Find("Canvas"));
		// Loading the Loading scene removes the Canvas, but EventSystem comes through as the same
		// object.
		Assert.Same(kept, Game.Find("EventSystem"));
	}
}
