/*
 * sets up a level through scripted lines and checks the prefs, statics, scene names, sprites and
 * printed sounds it leaves behind. each test reaches the title or a level through the base
 * helpers, then alternates Run calls with asserts. printed output piles up over the whole test, so
 * Count gives totals so far. level 5 is the plain level, 209 the one whose camera climbs and
 * scrolls, and 304 the last one
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;

//a level: its start, the drop, win and fail, its parts, camera and pause
public class LevelTests : Play {

	//the sample screen is 720 by 1280 with a camera 10 units high
	const float Width = 10 * 720 / 1280f;

	/// <summary>
	/// the argument is a regex pattern, not plain text, so sound0[1-7] matches any of seven clips;
	/// lines printed earlier in the test stay in the total
	/// </summary>
	int Count(string printed) {
		return Regex.Matches(output.ToString(), printed).Count;
	}

	/// <summary>
	/// GameObject.Find returns at most one object, so duplicates are counted here by exact name
	/// among objects tagged Untagged only
	/// </summary>
	static int Copies(string name) {
		return GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.name == name);
	}

	[Fact]
	public void LevelStartAppliesBackgroundLevelAndInteriorSound() {
		Title();
		PlayerPrefs.SetInt("BackgoundID", 3);
		// a 2 under the level's own number marks it solved, which the asserts read back as
		// solvedLevel true and skipable false
		PlayerPrefs.SetInt("5", 2);
		Run("load 5");
		foreach (string bg in new[] { "BG", "BG (1)", "BG (2)", "BG (3)" }) Assert.Equal("bgSprite3", Sprite(bg));
		Assert.Equal(5, PlayerPrefs.GetInt("CurrentLevel"));
		Assert.True(GameManager.solvedLevel);
		Assert.False(LevelManager.skipable);
		Assert.False(Get<AudioSource>("LevelManager").mute);
		Assert.Contains("startedLevel startedLevelNumber=5, backgroundID=3", Analytics.events);

		// the same load with effects at 0 now mutes the source, so the mute follows the pref on
		// each load
		PlayerPrefs.SetInt("effects", 0);
		Run("load 5");
		Assert.True(Get<AudioSource>("LevelManager").mute);
	}

	[Fact]
	public void SkippingNeedsAnUnpaidPlayerANextLevelAndTwoUnsolvedLevels() {
		// after the first run neither 5 nor 6 is solved, so skipping is on
		Level(5);
		Assert.True(LevelManager.skipable);
		Assert.False(GameManager.solvedLevel);
		// level 6 solved is enough to turn skipping off
		PlayerPrefs.SetInt("6", 2);
		Run("load 5");
		Assert.False(LevelManager.skipable);
		PlayerPrefs.SetInt("6", 0);
		PlayerPrefs.SetInt("GU", 1);
		Run("load 5");
		Assert.False(LevelManager.skipable);
		PlayerPrefs.SetInt("GU", 0);
		// 304 is the TL default, and with no level after it skipping stays off
		Run("load 304");
		Assert.False(LevelManager.skipable);
	}

	[Fact]
	public void UnpaidPlayerWithOver20SolvedGoesOfflineWithoutNetwork() {
		Title();
		// more than 20 solved levels and no network send the load to the offline screen unless GU
		// is 1
		PlayerPrefs.SetInt("totalSolvedLevels", 21);
		Run("network off", "load 5");
		Assert.Equal("UI10 Offline", Scene);
		PlayerPrefs.SetInt("GU", 1);
		Run("load 5");
		Assert.Equal("5", Scene);
	}

	[Fact]
	public void TouchingTheHandDropsTheBall() {
		Level(5);
		Assert.Equal(0.285382f, Find("Hand").transform.localScale.x);
		Assert.Equal(1f, Find("Ball").transform.localScale.x);
		Assert.Matches("^ball0[1-5]$", Sprite("Ball"));
		Assert.Equal(3.2f, PlayerPrefs.GetFloat("ballPosY"));
		// adBallDrops is static and outlives a test, so only the rise of one is checked
		int drops = GameManager.adBallDrops;
		Run("touch Hand");
		Assert.True(Hand.ballDropped);
		Assert.Equal(1f, Get<Rigidbody2D>("Ball").gravityScale);
		Assert.Equal("handReleased", Sprite("Hand"));
		Assert.Equal(" ", Get<Text>("HelpText").text);
		Assert.Equal(drops + 1, GameManager.adBallDrops);

		// level 209 scales the ball up to 1.4 and the hand to 0.5, against 1 and 0.285382 on level
		// 5
		Run("load 209");
		Assert.Equal(1.4f, Find("Ball").transform.localScale.x);
		Assert.Equal(0.5f, Find("Hand").transform.localScale.x);
	}

	[Fact]
	public void BallInTheReceiverWinsOnce() {
		Level(5);
		// cleared first so the assert proves this win set it again
		GameCenter.reportScore = false;
		// a second goal must not add a solve or a second audioWon
		Run("goal", "goal");
		Assert.Equal(1, PlayerPrefs.GetInt("totalSolvedLevels"));
		Assert.True(GameCenter.reportScore);
		Assert.Equal(1, Count("audioWon"));
		// the switch lands between 0.9 and 1.1 seconds after the win
		Run("wait 0.9");
		Assert.Equal("5", Scene);
		Run("wait 0.2");
		Assert.Equal("UI04 Level Complete", Scene);
	}

	[Fact]
	public void SolvedLevelCountsNoSolveAndTheLastLevelReturnsToTheList() {
		Title();
		PlayerPrefs.SetInt("5", 2);
		// level 5 was already solved, so this goal leaves the count at 0
		Run("load 5", "goal");
		Assert.Equal(0, PlayerPrefs.GetInt("totalSolvedLevels"));
		// the last level stores its 2 and goes back to the list instead of the complete screen
		Run("load 304", "goal", "wait 1.1");
		Assert.Equal(2, PlayerPrefs.GetInt("304"));
		Assert.Equal("UI03 Levels", Scene);
	}

	[Fact]
	public void BallLeavingTheScreenResetsTheDropAndOffersTheSkipGearOnce() {
		Level(5);
		// lost before any drop plays no sound
		Run("lost");
		Assert.Equal(0, Count("audioLost"));
		Run("touch Hand");
		// the ball is put below the screen and moving down, so lost resets a real fall
		Find("Ball").transform.position = new Vector3(1, -6, 0);
		Get<Rigidbody2D>("Ball").velocity = new Vector2(0, -3);
		Run("lost", "wait 0.1");
		Assert.Equal(3.2f, Find("Ball").transform.position.y);
		Assert.Equal(0f, Find("Ball").transform.position.x);
		Assert.Equal(0f, Get<Rigidbody2D>("Ball").velocity.y);
		Assert.Equal(0f, Get<Rigidbody2D>("Ball").gravityScale);
		Assert.Equal("handHold", Sprite("Hand"));
		Assert.False(Hand.ballDropped);
		Assert.Equal(1, Count("audioLost"));
		// 2.8125 - 2.8125 / 3.8 ≈ 2.072, near the right edge
		Assert.Equal(Width / 2 - Width / 2 / 3.8f, Find("skipGear(Clone)").transform.position.x, 3);

		// a second loss must not add a second gear
		Run("touch Hand", "lost", "wait 0.1");
		Assert.Equal(1, Copies("skipGear(Clone)"));
	}

	[Fact]
	public void BallLyingStillAfterADropFailsAfter100Frames() {
		Level(5);
		// the fail lands between 1.6 and 1.7 seconds after the touch; with no network no gear
		// follows it
		Run("network off", "touch Hand", "wait 1.6");
		Assert.True(Hand.ballDropped);
		Run("wait 0.1");
		Assert.False(Hand.ballDropped);
		Assert.Equal(0, Copies("skipGear(Clone)"));
	}

	[Fact]
	public void HitsOnPartsAndInteriorPlayAClipWithEffectsOn() {
		Level(5);
		Run("hit Part", "hit Interior", "hit Receiver Right");
		// three hits give two clips, so hitting Receiver Right plays none
		Assert.Equal(2, Count("sounds: sound0[1-7]"));
		PlayerPrefs.SetInt("effects", 0);
		Run("hit Part");
		// the broader pattern still counts 2, so with effects off no clip plays at all
		Assert.Equal(2, Count("sounds: sound0"));
	}

	[Fact]
	public void ControllablePartFollowsADragInsideItsOverlayUntilTheBallDrops() {
		Level(5);
		Transform part = Find("Part").transform;
		// inside the overlay the part follows the drag exactly
		Run("drag Part 0.5 -1.5");
		Assert.Equal(0.5f, part.position.x, 3);
		Assert.Equal(-1.5f, part.position.y, 3);
		// a drag to 5, 5 is clamped to the overlay corner at 1.6, 0.1
		Run("drag Part 5 5");
		Assert.Equal(1.6f, part.position.x, 3);
		Assert.Equal(0.1f, part.position.y, 3);
		Assert.False(LevelManager.partTouched);
		Assert.Equal(0.06f, Get<Renderer>("Overlay").material.color.a);

		// once the ball drops, drags leave the part where it was and the overlay turns fully clear
		Run("touch Hand", "drag Part 0 -1");
		Assert.Equal(1.6f, part.position.x, 3);
		Assert.Equal(0f, Get<Renderer>("Overlay").material.color.a);
	}

	[Fact]
	public void MovingPartsBounceAtTheOverlayEdgesAndRotatingPartsAtTheirLimits() {
		Level(5);
		Part mover = Get<Part>("Mover");
		PartTest lift = Get<PartTest>("Lift");
		// by 1.6 seconds the mover has turned left and the lift down; two seconds on the lift is
		// climbing again
		Run("wait 1.6");
		Assert.Equal(-1, mover.hSpeed);
		Assert.Equal(-1, mover.rotationDirection);
		Assert.InRange(Find("Mover").transform.position.x, -1.5f, -1.3f);
		Assert.Equal(-1, lift.vSpeed);
		Assert.InRange(Find("Lift").transform.position.y, -2f, -1.3f);
		Run("wait 2");
		Assert.Equal(1, lift.vSpeed);
		Assert.InRange(Find("Lift").transform.position.y, -0.7f, 0f);

		// horizontal motion off and rotation bounded to 5..30 from 10; the 4..31 range gives a
		// degree of slack, and a swing below zero would read near 360 and fail
		mover.hMotion = false;
		mover.rotationLimit = true;
		mover.rotationMin = 5;
		mover.rotationMax = 30;
		Find("Mover").transform.eulerAngles = new Vector3(0, 0, 10);
		for (int frame = 0; frame < 100; frame++) {
			Run("wait 0.017");
			Assert.InRange(Find("Mover").transform.eulerAngles.z, 4f, 31f);
		}
	}

	[Fact]
	public void ReceiverLidSwingsBetweenItsLimitsOrStandsAtItsAngle() {
		Level(5);
		Transform lid = Find("Lid").transform;
		float highest = 0, lowest = 360;
		// 120 frames of 0.017 seconds, about two seconds, enough for the lid to reach both ends of
		// its swing, 61 and 9
		for (int frame = 0; frame < 120; frame++) {
			Run("wait 0.017");
			highest = System.Math.Max(highest, lid.eulerAngles.z);
			lowest = System.Math.Min(lowest, lid.eulerAngles.z);
		}
		Assert.Equal(61f, highest, 3);
		Assert.Equal(9f, lowest, 3);

		Receiver receiver = Get<Receiver>("Lid");
		receiver.lidMotion = false;
		receiver.lidLeft = true;
		receiver.lidAngle = 30;
		// Awake runs again so the changed fields take effect
		Find("Lid").SendMessage("Awake");
		Run("wait 0.5");
		// a left lid at 30 degrees reads 330, which is -30 kept in 0..360
		Assert.Equal(330f, lid.eulerAngles.z, 3);
		Assert.Equal(-230f, receiver.rotationMin);
		Assert.Equal(-0.35f, Find("Receiver 2").transform.localScale.x);
	}

	[Fact]
	public void InteriorSlidesInFromTheRightEdgeAndStopsAtItsPlace() {
		Level(5);
		Transform interior = Find("Interior").transform;
		// upper bound 2.8125 + 2.8125 / 10 * 2 + 0.5 = 3.875, just past the right edge
		Assert.InRange(interior.position.x, 3.8f, Width / 2 + Width / 2 / 10 * 2 + 0.5f);
		Run("wait 1");
		Assert.InRange(interior.position.x, 2.55f, 2.6f);
		float placed = interior.position.x;
		Run("wait 1");
		// no further movement once placed
		Assert.Equal(placed, interior.position.x);
	}

	[Fact]
	public void ScrollingLevelClimbsFromItsBottomThenScrollsByDraggingAndFollowsTheBall() {
		Level(209);
		Transform camera = Find("Camera Level").transform;
		// the camera starts near the bottom, -10, and climbs to 0 by 1.6 seconds
		Assert.InRange(camera.position.y, -10f, -9.8f);
		Run("wait 1.6");
		Assert.True(CameraController.viewSet);
		Assert.Equal(0f, camera.position.y);
		// a 640 pixel swipe moves the camera down 2.5 units; larger swipes stop at -10 and 0
		Run("swipe 640");
		Assert.Equal(-2.5f, camera.position.y, 3);
		Run("swipe 10000");
		Assert.Equal(-10f, camera.position.y);
		Run("swipe -10000");
		Assert.Equal(0f, camera.position.y);
		// while a part is touched, swipes leave the camera alone
		LevelManager.partTouched = true;
		Run("swipe 640");
		Assert.Equal(0f, camera.position.y);
		LevelManager.partTouched = false;

		Run("touch Hand");
		// after a drop the camera takes the ball's height within 0.05 seconds
		Find("Ball").transform.position = new Vector3(0, -4, 0);
		Run("wait 0.05");
		Assert.Equal(-4f, camera.position.y);
		// losing the ball unsets the view and the camera moves back up toward 0
		Run("lost", "wait 0.6");
		Assert.False(CameraController.viewSet);
		Assert.InRange(camera.position.y, -3.9f, -3f);
	}

	[Fact]
	public void PauseButtonShowsThePauseLayerOnceAndStopsTime() {
		Level(5);
		// 2.8125 - 2.8125 / 5.5 ≈ 2.301
		Assert.Equal(Width / 2 - Width / 2 / 5.5f, Find("Pause").transform.position.x, 3);
		// both touches click, but only one pause layer appears, and time stops
		Run("touch Pause", "touch Pause");
		Assert.Equal(2, Count("sounds: audioClick"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, Copies("PauseLayer(Clone)"));
	}

	[Fact]
	public void PauseButtonRidesTheCameraOfAScrollingLevel() {
		Level(209);
		GameObject pause = Find("Pause");
		// on a scrolling level the button is a child of the camera, hidden until the view is set,
		// then shown at 4.5 and dimmed to 0.4 by a drop
		Assert.Same(Find("Camera Level").transform, pause.transform.parent);
		Assert.Equal(0f, pause.GetComponent<Renderer>().material.color.a);
		Run("wait 1.6");
		Assert.Equal(1f, pause.GetComponent<Renderer>().material.color.a);
		Assert.Equal(4.5f, pause.transform.position.y);
		Run("touch Hand");
		Assert.Equal(0.4f, pause.GetComponent<Renderer>().material.color.a);
	}
}
