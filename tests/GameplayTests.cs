using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameplayTests
{
	static string[] Sounds() => Regex.Matches(Game.Log, "^play (.*)$", RegexOptions.Multiline).Select(m => m.Groups[1].Value.Trim()).ToArray();

	[Fact]
	public void LoadingLoadsTheGameSceneAndShowsOnlyTheHomePage()
	{
		Game.Start();
		// Find returns only objects active in the hierarchy, so null here means Loading is gone or
		// inactive, as for the hidden pages below.
		Assert.Null(Game.Find("Loading"));
		Assert.Equal(new[] { "Play", "Cars", "Rate", "Music", "FreeCoins", "Ad" }, Game.Buttons);
		foreach (var hidden in new[] { "PlayPage", "OverPage", "ChoosePage", "Choose3D", "RatePanel", "QuitPanel" })
			Assert.Null(Game.Find(hidden));
		Assert.Equal("Best Score : 0", Game.Text("BestScore"));
		Assert.Equal("500", Game.Text("Coin"));
		Assert.Equal(new[] { "background" }, Sounds());
	}

	[Fact]
	public void PlayCountsDownThenDrivesTheChosenCarRoundTheLoop()
	{
		Game.Start();
		Game.Do("click Play");
		Assert.Equal(new[] { "Accelerator", "Brakes" }, Game.Buttons);
		Assert.Equal("0", Game.Text("Score"));
		var player = Game.Find("Player");
		Assert.Equal(0, player.GetComponent<CarInfo>().Type);
		Assert.Equal(Game.Find("PlayerPoint").transform.position.ToString(), player.transform.position.ToString());
		Assert.DoesNotContain(Engine.Active, o => o.name == "Music");
		Game.Do("down Accelerator", "wait 1", "up Accelerator");
		// During the countdown the pedal's message finds no receiver and the car stays on
		// PlayerPoint, so pedals only act after GO.
		Assert.Contains("SendMessage StepOnAccelerator has no receiver!", Game.Log);
		Assert.Equal(Game.Find("PlayerPoint").transform.position.ToString(), player.transform.position.ToString());
		Assert.Equal("2", Game.Text("CountDown"));
		Game.Do("wait 1");
		Assert.Equal("1", Game.Text("CountDown"));
		Game.Do("wait 1");
		Assert.Equal("GO", Game.Text("CountDown"));
		Assert.Equal(new[] { "background", "btnClick", "countdown", "countdown", "countdown", "go" }, Sounds());
		Game.Get<DispatchSystem>("DispatchSystem").CancelInvoke();
		Game.Do("wait 10");
		Assert.Equal(100, player.transform.position.z, 0.5);
		Assert.True(player.transform.position.x > 0);
	}

	[Fact]
	public void PedalsSpeedUpToMaxAndBrakeToMinThenEaseBack()
	{
		var player = Game.Play();
		var car = player.GetComponent<CarInfo>();
		var mover = player.GetComponent<PathMoveController>();
		Game.Do("wait 1", "down Accelerator");
		var speed = mover.Speed;
		Game.Do("wait 1");
		// One second of pedal raises the speed by car.Accelerator, within 0.3, so Accelerator acts
		// as a gain per second.
		Assert.Equal(speed + car.Accelerator, mover.Speed, 0.3);
		Assert.Contains(player.transform.GetComponentsInChildren<AudioSource>(), a => a.loop && a.clip.name == "accelerator");
		Game.Do("wait 3");
		// Exact equality after three more seconds shows the speed is held at MaxSpeed and does not
		// pass it.
		Assert.Equal(car.MaxSpeed, mover.Speed);
		Game.Do("up Accelerator", "wait 0.1");
		Assert.DoesNotContain(player.transform.GetComponentsInChildren<AudioSource>(), a => a.loop);
		Game.Do("keydown DownArrow", "wait 5");
		Assert.Equal(car.MinSpeed, mover.Speed);
		Assert.True(player.transform.FindChild("BrakeLight").gameObject.activeSelf);
		Assert.NotNull(Game.Find("BrakeEffect(Clone)"));
		Game.Do("keyup DownArrow", "wait 4");
		Assert.False(player.transform.FindChild("BrakeLight").gameObject.activeSelf);
		Assert.Equal(car.SpeedNormal, mover.Speed, 0.1);
	}

	/// <summary>
	/// True when p lies within one unit of the outline of the rectangle x0..x1 by z0..z1: near the
	/// x0 or x1 side with z inside the widened range, or near the z0 or z1 side with x inside. For
	/// example (-20, 0, 90) against -20, 130, 60, 130 is true through the x0 side.
	/// </summary>
	static bool OnLoop(Vector3 p, float x0, float x1, float z0, float z1) =>
		(Mathf.Min(System.Math.Abs(p.x - x0), System.Math.Abs(p.x - x1)) < 1 && p.z > z0 - 1 && p.z < z1 + 1)
		|| (Mathf.Min(System.Math.Abs(p.z - z0), System.Math.Abs(p.z - z1)) < 1 && p.x > x0 - 1 && p.x < x1 + 1);

	[Fact]
	public void TrafficComesOnScheduleFollowsItsPathsAndStopsAtSixCircleCars()
	{
		var player = Game.Play(false);
		player.GetComponent<PathMoveController>().enabled = false;
		var dispatch = Game.Get<DispatchSystem>("DispatchSystem");
		// Counts components on active objects under the dispatcher, so destroyed or inactive
		// traffic drops out of the count.
		int Count<T>() => dispatch.GetComponentsInChildren<T>().Length;
		Game.Do("wait 1");
		Assert.Equal(1, Count<LineAIController>());
		Game.Do("wait 9");
		Assert.Equal((0, 1, 0, 1), (Count<LineAIController>(), Count<ReverseAIController>(), Count<AIController>(), Count<CoinController>()));
		var reverse = dispatch.GetComponentInChildren<ReverseAIController>().GetComponent<PathMoveController>();
		Game.Do("wait 10");
		Assert.Equal(1, Count<PedestrianController>());
		Assert.True(OnLoop(reverse.transform.position, -20, 130, 60, 130));
		Game.Do("wait 10");
		var board = dispatch.GetComponentInChildren<BoardController>();
		Assert.True(board.GetComponentInChildren<Animator>().GetBool("SexyDance"));
		Assert.Equal(60, board.transform.position.z, 0.5);
		var speed = reverse.Speed;
		Game.Do("wait 60");
		// Sixty seconds add 30 to the reverse car's speed, half a unit per second on average, and
		// 400 more seconds leave it held at exactly 80.
		Assert.Equal(speed + 30, reverse.Speed, 0.1);
		Assert.Equal(1, Count<AIController>());
		Game.Do("wait 400");
		Assert.Equal(80, reverse.Speed);
		// Six loop cars, AI and reverse counted together, is the limit: another 100 seconds bring
		// no seventh.
		Assert.Equal(6, Count<AIController>() + Count<ReverseAIController>());
		Game.Do("wait 100");
		Assert.Equal(6, Count<AIController>() + Count<ReverseAIController>());
	}

	[Fact]
	public void OnlyThePlayersCarScoresAtTheMidpoint()
	{
		var player = Game.Play();
		player.GetComponent<PathMoveController>().enabled = false;
		var midpoint = Game.Find("Midpoint").transform.position;
		// A copy of carsObject[1] placed on Midpoint and then removed leaves the score at 0, so
		// only the player's car scores there.
		var ai = (GameObject)Object.Instantiate(Game.Get<DispatchSystem>("DispatchSystem").carsObject[1].gameObject, midpoint, Quaternion.identity);
		Game.Do("wait 0.1");
		Object.Destroy(ai);
		Game.Do("wait 0.1");
		Assert.Equal("0", Game.Text("Score"));
		player.transform.position = midpoint;
		Game.Do("wait 0.1");
		Assert.Equal("1", Game.Text("Score"));
		Assert.NotNull(Game.Find("Light"));
		player.transform.position = Vector3.zero;
		Game.Do("wait 0.1");
		Assert.Null(Game.Find("Light"));
		Game.Start(false);
		Assert.Equal("Best Score : 1", Game.Text("BestScore"));
	}

	[Fact]
	public void CoinsAddTenForABigCoinAndOneForEachLaidCoin()
	{
		var player = Game.Play();
		player.GetComponent<PathMoveController>().enabled = false;
		player.transform.position = Game.Find("EndPoint").transform.position;
		Game.Do("wait 0.1");
		var coins = Engine.Active.Where(o => o.name == "NormalCoin(Clone)").ToArray();
		Assert.Equal(new[] { 25f, 50f, 75f }, coins.Select(c => c.transform.position.x));
		player.transform.position = coins[1].transform.position;
		Game.Do("wait 0.1");
		Assert.Equal(501, Game.Save.Coin);
		// The collected coin compares equal to null through Object's == operator, which treats
		// destroyed objects as null.
		Assert.True(coins[1] == null);
		Game.Find("DispatchSystem").SendMessage("CreateCoin");
		Game.Do("wait 0.1");
		Game.Find("BigCoin(Clone)").transform.position = player.transform.position;
		Game.Do("wait 0.1");
		Assert.Equal("511", Game.Text("Coin"));
		// The first six sounds come from starting the run: background, the Play click, three
		// countdown beeps and go.
		Assert.Equal(new[] { "normalCoin", "bigCoin" }, Sounds().Skip(6));
		Game.Start(false);
		Assert.Equal("511", Game.Text("Coin"));
	}

	[Fact]
	public void HittingTrafficEndsTheRunAndTheOverPageLeadsOn()
	{
		// Each pass starts a new user through Game.Play, ends the run on a different kind of
		// traffic and leaves the over page by a different button.
		foreach (var (other, next) in new[] { ("CreatePedestrian", "Restart"), ("CreateBoard", "Home"), ("CreateLineAI", "Cars") })
		{
			var player = Game.Play();
			Game.Find("DispatchSystem").SendMessage(other);
			Game.Do("wait 0.1");
			var obstacle = Game.Find("DispatchSystem").transform.GetChild(1).gameObject;
			obstacle.transform.position = player.transform.position;
			Game.Do("wait 0.1");
			Assert.Equal(new[] { "Restart", "Home", "Cars" }, Game.Buttons);
			Assert.Equal(("0", "Best Score : 0"), (Game.Text("OverScore"), Game.Text("OverBestScore")));
			Assert.Contains("play crash", Game.Log);
			Assert.Contains("ad video", Game.Log);
			Assert.Equal(2, Sounds().Count(s => s == "background"));
			Assert.All(Game.Find("DispatchSystem").GetComponent<DispatchSystem>().GetComponentsInChildren<PathMoveController>(), m => Assert.False(m.enabled));
			if (other != "CreateLineAI")
				Assert.True(obstacle.transform.GetComponentInChildren<Animator>().GetBool("Death_b"));
			Game.Do("click " + next);
			if (next == "Restart")
			{
				// After Restart the countdown shows 2 by 1.1 seconds and only the Player car is
				// left under the dispatcher, so earlier traffic was cleared.
				Game.Do("wait 1.1");
				Assert.Equal("2", Game.Text("CountDown"));
				Assert.Equal(new[] { "Player" }, Game.Find("DispatchSystem").GetComponent<DispatchSystem>().GetComponentsInChildren<CarInfo>().Select(c => c.name));
			}
			else
				Assert.Contains(next == "Home" ? "Rate" : "Left", Game.Buttons);
		}
	}
}
