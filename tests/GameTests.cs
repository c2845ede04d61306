using System.IO;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The Gameplay scene as the start builds it, driven by the start's commands and the engine's frames.
/// </summary>
public class GameTests {

	/// <summary>
	/// Count compares whole lines, so this matches only the OpenURL line with this exact address
	/// after "open ".
	/// </summary>
	const string StorePage = "open https://play.google.com/store/apps/details?id=com.example.windingroad";
	/// <summary>
	/// xUnit makes a new instance for each test, so each test counts only its own output.
	/// </summary>
	readonly StringWriter output = new StringWriter();
	/// <summary>
	/// Lets the diamond test take the points that Drive's turns scored away from Score.
	/// </summary>
	int taps;

	/// <summary>
	/// A new phone: no prefs, the same road every time, and no ad shown yet.
	/// </summary>
	void Open(int width = 480, int height = 800) {
		// Comes before Program.Open so that the first "load Gameplay", "Cub made at" and
		// start-sound lines are captured.
		System.Console.SetOut(output);
		// DeleteAll rewrites PlayerPrefs.txt empty, so values such as best, Sound or noAds left by
		// an earlier test are dropped.
		PlayerPrefs.DeleteAll();
		Random.InitState(1);
		// Clears the ad script's static state, so the first game over of this test counts as the
		// first.
		GoogleMobileAdsScript.instance = null;
		GoogleMobileAdsScript.count = 0;
		Program.Open(width, height);
		// Six frames, so Start has reached every behaviour and the road exists before any
		// assertion.
		Program.Command("wait 0.1");
	}

	int Count(string line) {
		// On an output that uses "\r\n", Split('\n') leaves a trailing "\r" on each line, and
		// TrimEnd removes it before the exact match.
		return output.ToString().Split('\n').Count(l => l.TrimEnd() == line);
	}

	static T Find<T>() where T : Object {
		return Object.FindObjectOfType<T>();
	}

	/// <summary>
	/// Plays as a player who taps on each corner tile, when the car is over its middle.
	/// </summary>
	void Drive(float seconds) {
		Spawner spawner = Find<Spawner>();
		// Stops at the time limit, or earlier once Phase leaves 2, for example after a fall.
		for (int i = 0; i < seconds * 60 && Ball.Phase == 2; i++) {
			Vector3 car = Find<Ball>().transform.position;
			Vector3 next = spawner.blocks[0].transform.position;
			// On an even Score the car runs along x, so it turns when the next tile lies more than
			// 1 ahead in z and the car has reached that tile's x. On an odd Score the axes swap.
			// Example: car at (4, 2.5, 0) and next tile at (4, 0, 2): 2 > 1 and 4 >= 4, so it
			// taps.
			if (Ball.Score % 2 == 0 ? next.z > car.z + 1 && car.x >= next.x : next.x > car.x + 1 && car.z >= next.z) {
				// Command runs this tap's frame itself, so this branch needs no Host.Frame of its
				// own.
				Program.Command("tap 240 200");
				taps++;
			} else {
				Host.Frame();
			}
		}
	}

	[Fact]
	public void FreshRunWaitsInTheMenuWithTheStartSound() {
		Open();
		Assert.Equal(5, Ball.speedBall);
		Assert.Equal(0, Ball.Score);
		Assert.Equal(1, Ball.Phase);
		Assert.Equal(-200, Physics.gravity.y);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, Count("sound start"));
		PlayerPrefs.SetInt("Sound", 1);
		// Reopens with Sound set to 1. The start sound count stays at 1, and the off icon shows.
		Program.Open(480, 800);
		Program.Command("wait 0.1");
		Assert.Equal(1, Count("sound start"));
		Assert.True(Find<Ball>().SoundOff.activeSelf);
	}

	[Fact]
	public void TapInTheTopOfTheMenuStartsTheRun() {
		Open();
		// At y 530 the tap leaves the menu in Phase 1; at y 500 the next tap starts the run.
		Program.Command("tap 240 530");
		Assert.Equal(1, Ball.Phase);
		Program.Command("tap 240 500");
		Program.Command("wait 0.1");
		Assert.Equal(2, Ball.Phase);
		Assert.Equal(1, Count("sound swipe"));
		Assert.Equal(1, Count("sound go"));
	}

	[Fact]
	public void EachTapTurnsTheCarAndScores() {
		Open();
		Ball ball = Find<Ball>();
		Program.Command("tap 240 200");
		Program.Command("wait 1");
		// One second at speed 5 carries the car about 5 along x from 0.
		Assert.InRange(ball.transform.position.x, 5, 5.1f);
		Assert.Equal(0, ball.transform.position.z);
		Program.Command("tap 240 200");
		float x = ball.transform.position.x;
		Assert.Equal(1, Ball.Score);
		Assert.Equal(Ball.speedBall / 5, ball.soundGo.pitch);
		Assert.Equal(1, Count("sound skid"));
		Program.Command("wait 0.5");
		Assert.Equal(x, ball.transform.position.x);
		Assert.InRange(ball.transform.position.z, 2.5f, 2.6f);
		Assert.InRange(Ball.speedBall, 5.075f, 5.077f);
		Assert.Equal("1", Host.label);
	}

	[Fact]
	public void RoadStaysNearTheDiagonalWithTheRightPieces() {
		Open();
		Spawner spawner = Find<Spawner>();
		// Instantiate writes one "made at" line per copy, so this counts the tiles built at start.
		Assert.Equal(20, output.ToString().Split('\n').Count(l => l.StartsWith("Cub made at")));
		Assert.Equal(20, spawner.blocks.Count);
		for (int i = 0; i < 300; i++) {
			spawner.AddRandom();
		}
		Block[] road = spawner.blocks.ToArray();
		for (int i = 1; i < road.Length; i++) {
			Vector3 p = road[i].transform.position;
			// Each tile sits 2 past the one before it: along x when the earlier tile's direct is
			// 1, otherwise along z.
			Assert.Equal(road[i - 1].direct == 1 ? new Vector3(2, 0, 0) : new Vector3(0, 0, 2), p - road[i - 1].transform.position);
			// Piece index: 0 for straight along x, 1 for straight along z, 2 for a turn into -1, 3
			// for the other turn. Exactly that one road child is active.
			int piece = road[i].direct == road[i - 1].direct ? (road[i].direct == 1 ? 0 : 1) : (road[i].direct == -1 ? 2 : 3);
			Assert.Equal(new[] { piece }, Enumerable.Range(0, 4).Where(k => road[i].roads[k].activeSelf));
		}
		// Over 320 tiles, x − z reaches both 6 and -6 and never goes past them.
		Assert.Equal(6, road.Max(b => b.transform.position.x - b.transform.position.z));
		Assert.Equal(-6, road.Min(b => b.transform.position.x - b.transform.position.z));
	}

	[Fact]
	public void TouchedTileIsReplacedThenSinksAndGoes() {
		Open();
		Spawner spawner = Find<Spawner>();
		Block first = spawner.blocks[0];
		Block last = spawner.blocks[19];
		Program.Command("tap 240 200");
		Drive(0.3f);
		Assert.DoesNotContain(first, spawner.blocks);
		Assert.Equal(20, spawner.blocks.Count);
		// The touched tile leaves the front and a new one is added at the end, so every later tile
		// moves down one place.
		Assert.Same(last, spawner.blocks[18]);
		Drive(3);
		Assert.InRange(first.transform.position.y, -0.3f, -0.05f);
		Drive(3);
		Assert.DoesNotContain(first, Object.FindObjectsOfType<Block>());
	}

	[Fact]
	public void DiamondSpinsAndAddsTwoWithItsRisingDigit() {
		Open();
		Diamond diamond = Find<Diamond>();
		Program.Command("tap 240 200");
		// Drives one frame at a time, for at most 1200 frames, until the diamond hides itself.
		for (int i = 0; i < 1200 && diamond.gameObject.activeSelf; i++) {
			Drive(1 / 60f);
		}
		Assert.Equal(taps + 2, Ball.Score);
		Assert.Equal(1, Count("sound diamond"));
		Assert.True(diamond.Particule.activeSelf);
		// A z angle away from 0 shows the diamond had turned.
		Assert.InRange(diamond.transform.eulerAngles.z, 1, 359);
		Transform digit = diamond.Cifra.transform;
		float y = digit.position.y;
		Drive(1);
		// The digit rises about one unit per second.
		Assert.InRange(digit.position.y, y + 0.99f, y + 1.01f);
		Drive(2);
		Assert.DoesNotContain(diamond.Cifra.GetComponent<Cifra>(), Object.FindObjectsOfType<Cifra>());
	}

	[Fact]
	public void FallingOffEndsTheRun() {
		Open();
		Program.Command("tap 240 200");
		Program.Command("wait 2");
		Assert.Equal(3, Ball.Phase);
		Assert.Equal(1, Count("sound game_over"));
		Assert.Equal(1, Count("sound break"));
		Assert.False(Find<Ball>().soundGo.isPlaying);
		Assert.Equal(1, Count("HandleInterstitialOpened event received"));
	}

	[Fact]
	public void AdsSurviveLoadsAndShowOnTheFirstAndEveryThirdGameOver() {
		Open();
		GoogleMobileAdsScript ads = Find<GoogleMobileAdsScript>();
		Assert.Equal(1, Count("HandleAdLoaded event received."));
		int[] shown = new int[4];
		for (int run = 0; run < 4; run++) {
			Program.Command("tap 240 200");
			Program.Command("wait 2");
			// The closed count is cumulative after each run, so {1, 1, 1, 2} means an ad showed
			// after runs one and four.
			shown[run] = Count("HandleInterstitialClosed event received");
			// This tap replays and reloads Gameplay. Only objects marked kept survive Host's load.
			Program.Command("tap 240 360");
		}
		Assert.Equal(new[] { 1, 1, 1, 2 }, shown);
		Assert.Equal(3, Count("HandleInterstitialLoaded event received."));
		Assert.Same(ads, Find<GoogleMobileAdsScript>());
	}

	[Fact]
	public void InterstitialThatHasNotLoadedIsNotShown() {
		Open();
		FieldInfo field = typeof(GoogleMobileAdsScript).GetField("interstitial", BindingFlags.Instance | BindingFlags.NonPublic);
		((InterstitialAd)field.GetValue(Find<GoogleMobileAdsScript>())).Show();
		GoogleMobileAdsScript.Show();
		Assert.Equal(1, Count("Interstitial is not ready yet."));
	}

	[Fact]
	public void BestScoreFollowsTheRunAndANewBestIsCalledOnce() {
		Open();
		Program.Command("tap 240 200");
		Drive(3);
		int best = Ball.Score;
		Assert.True(best > 0);
		Assert.Equal(best, PlayerPrefs.GetInt("best"));
		Assert.Equal(0, Count("sound highscore"));
		// The highscore sound comes at game over, not when Score first passes the best.
		Program.Command("wait 3");
		Assert.Equal(1, Count("sound highscore"));
		Assert.Equal("Best: " + best, Find<BestScoreText>().GetComponent<TextMesh>().text);
		Program.Command("tap 240 360");
		Program.Command("tap 240 200");
		// The second run scores less than the best, so there is no second highscore sound.
		Program.Command("wait 2");
		Assert.Equal(3, Ball.Phase);
		Assert.Equal(1, Count("sound highscore"));
	}

	[Fact]
	public void NewColourAtEachFiftyPassedEvenWhenJumpedOver() {
		Open();
		// Score is set directly. Jumping from 100 to 151 still passes 150 and still gives a
		// colour.
		Ball.Score = 50;
		Program.Command("wait 0.5");
		Assert.Equal(1, Count("sound new_color"));
		Assert.Equal(0, Ball.Tranzistor);
		Ball.Score = 100;
		Program.Command("wait 0.5");
		Assert.Equal(2, Count("sound new_color"));
		Ball.Tranzistor = 1;
		Ball.Score = 151;
		Program.Command("wait 0.5");
		Assert.Equal(3, Count("sound new_color"));
		Assert.Equal(0, Ball.Tranzistor);
	}

	[Fact]
	public void GameOverScreenSlidesInFreezesAndReplays() {
		Open();
		GameOverMovement last = Find<GameOverMovement>();
		Program.Command("tap 240 200");
		while (Ball.Phase != 3) {
			Host.Frame();
		}
		Program.Command("wait 0.1");
		// Seven frames at 40 units per second from 9: 9 − 40·7/60 ≈ 4.33.
		Assert.InRange(last.transform.localPosition.x, 9 - 40 * 7 / 60f - 0.01f, 9 - 40 * 7 / 60f + 0.01f);
		Program.Command("wait 0.2");
		Assert.Equal(0, last.transform.localPosition.x);
		// With timeScale 0, deltaTime is 0, yet frames still run and buttons still take taps.
		Assert.Equal(0, Time.timeScale);
		Program.Command("tap 240 460");
		Program.Command("tap 240 560");
		Assert.Equal(1, Count(StorePage));
		Assert.Equal(1, Count("open https://play.google.com/store/search?q=pub:Example%20Developer"));
		Program.Command("tap 240 360");
		Program.Command("wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("ReplayNumber"));
		Assert.Equal(2, Count("load Gameplay"));
		Assert.Equal(1, Ball.Phase);
		Assert.Equal(1, Time.timeScale);
	}

	/// <summary>
	/// Button pixels for each screen size, since the menu layout depends on width and height.
	/// </summary>
	[Theory]
	[InlineData(480, 800, "40 550", "240 640", "440 550")]
	[InlineData(600, 800, "100 550", "300 630", "490 550")]
	public void MenuRisesAndBothLayoutsToggleSoundRateAndQuit(int width, int height, string sound, string rate, string quit) {
		Open(width, height);
		Ball ball = Find<Ball>();
		Program.Command("wait 1");
		Assert.InRange(Find<Buttonsmenu>().transform.position.y, 2.7f, 3.1f);
		Program.Command("tap " + sound);
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Assert.True(ball.SoundOff.activeSelf && !ball.SoundOn.activeSelf);
		Program.Command("tap " + sound);
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Assert.True(ball.SoundOn.activeSelf && !ball.SoundOff.activeSelf);
		Program.Command("tap " + rate);
		Assert.Equal(1, Count(StorePage));
		Program.Command("tap " + quit);
		Assert.True(Host.quit);
	}

	[Fact]
	public void RemoveAdsPanelOpensClosesAndDropsInPlayWithTheMenu() {
		Open(600, 800);
		Transform panel = Find<RestoreAndRemove>().transform;
		Program.Command("tap 200 590");
		Program.Command("wait 1");
		Assert.InRange(panel.position.y, 1, 1.34f);
		Program.Command("tap 100 700");
		Program.Command("tap 500 700");
		Program.Command("wait 0.1");
		Assert.Equal(3, Count("sound button"));
		Program.Command("tap 200 590");
		Program.Command("wait 1");
		Assert.InRange(panel.position.y, -10.34f, -10);
		Program.Command("tap 300 200");
		Program.Command("wait 0.5");
		Assert.True(panel.position.y < -20);
		Assert.True(Find<Buttonsmenu>().transform.position.y < -10);
	}

	[Fact]
	public void NoAdsLeavesThePanelButtonWithoutEffect() {
		Open(600, 800);
		PlayerPrefs.SetInt("noAds", 10);
		Program.Command("tap 200 590");
		Program.Command("wait 1");
		// A noAds value of 10 keeps the panel from opening and plays no button sound.
		Assert.False(RestoreAndRemove.activated);
		Assert.InRange(Find<RestoreAndRemove>().transform.position.y, -10.34f, -10);
		Assert.Equal(0, Count("sound button"));
	}

	[Fact]
	public void SoundsLoadTheirClipsPlayOnceAndDropWhileSoundIsOff() {
		Open();
		Sounds sounds = Find<Sounds>();
		AudioSource[] sources = { sounds.Sursa1, sounds.Sursa2, sounds.Sursa3, sounds.Sursa4, sounds.Sursa5, sounds.Sursa6 };
		Assert.Equal(new[] { "swipe", "button", "game_over", "highscore", "new_color", "diamond" }, sources.Select(s => s.clip.name));
		// The first tap turns sound off, so its own button sound is dropped; the second turns
		// sound back on and plays it.
		Program.Command("tap 40 550");
		Program.Command("wait 0.5");
		Assert.Equal(0, Count("sound button"));
		Program.Command("tap 40 550");
		Program.Command("wait 0.5");
		Assert.Equal(1, Count("sound button"));
	}

	[Fact]
	public void CameraTargetEasesTowardTheDiagonalNearestTheCarInPlay() {
		Open();
		Transform target = Find<CameraMovement>().target;
		Program.Command("wait 0.5");
		// In the menu the target stays at the origin.
		Assert.Equal(Vector3.zero, target.position);
		Program.Command("tap 240 200");
		Program.Command("wait 0.5");
		Vector3 from = target.position;
		Host.Frame();
		Vector3 car = Find<Ball>().transform.position;
		// Each frame the target moves 1/60 of the way toward (x + z) / 2, the diagonal point
		// nearest the car. Example: from 0 with the car at (6, 2.5, 0), the target moves 3/60 =
		// 0.05.
		Assert.Equal(from.x + ((car.x + car.z) / 2 - from.x) / 60, target.position.x, 4);
		Assert.Equal(target.position.x, target.position.z);
	}
}
