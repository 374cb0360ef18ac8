/*
 * Plays runs frame by frame through the host loop and checks distance, speed, the road, controls,
 * flight, the gun, power-ups, the boss, death, rebirth, pause and the score end. NewGame sends
 * gotoNewGame and waits out the countdown. Frame counts assume thirty frames a second, as the 5 *
 * 30 and DEAD_TIME * 30 counts show. Keys, touches and taps set on Input last one frame, while
 * acceleration stays until changed. Results are read from fields, prefs, log lines and counts of
 * one-shot clips.
 */
using UnityEngine;
using Xunit;

// A run: countdown, distance, controls, flight, gun, power-ups, boss, death, pause, score end
public class RunTests : GameTest
{
	[Fact]
	public void ARunCountsDownThenTheDistanceGrowsWithSpeed()
	{
		PlayerPrefs.SetInt("HighestScore_maxdistance", 600);
		Launch();
		Send("gotoNewGame", false);
		// 31 frames into the count the label reads 2 and no distance is added; distance grows only
		// once the run is normal.
		Frames(31);
		Assert.Equal("2", player.ui_game_321.text);
		Assert.Equal(0, player.GameDistance);
		Until(() => player.isNormalGame());
		float start = player.GameDistance;
		Frames(30);
		Assert.Equal(player.normalspeed, player.Speed);
		// 30 frames add 20, so normalspeed covers 20 metres a second.
		Assert.Equal(20, player.GameDistance - start, 2);
		Assert.Equal("[FFC400]" + Mathf.Round(player.GameDistance) + "m", player.UI_Game_llbScore.text);

		// Two thirds of a metre a frame takes 499 past 500 within 3 frames for the milestone, and
		// 599 past the saved best of 600 for the record banner.
		player.GameDistance = 499;
		Frames(3);
		Assert.True(player.UI_Game_BreakThrough_Ani.activeSelf);
		Assert.Equal("500m", player.UI_Game_BreakThrough_Label.text);
		Assert.False(player.UI_Game_BreakRecord_Ani.activeSelf);
		player.GameDistance = 599;
		Frames(6);
		Assert.True(player.UI_Game_BreakRecord_Ani.activeSelf);
	}

	[Fact]
	public void TheRoadComesTowardThePlayerIsLaidAheadAndCleared()
	{
		Launch();
		// The menu has no road; a new game lays four platforms under the platform creator, the
		// first at z 0.
		Assert.Empty(player.PlatformList);
		Send("gotoNewGame", false);
		Frames(1);
		Assert.Equal(4, player.PlatformList.Count);
		Assert.Equal(0, player.PlatformList[0].transform.position.z);
		Assert.Same(player.platformcreator.transform, player.PlatformList[3].transform.parent);
		// The road holds still during the countdown; in the run a platform moves 10 toward the
		// player in 15 frames, the same 20 a second.
		Frames(30);
		Assert.Equal(0, player.PlatformList[0].transform.position.z);
		Until(() => player.isNormalGame());
		Platform first = player.PlatformList[0];
		float z = first.transform.position.z;
		Frames(15);
		Assert.Equal(z - 10, first.transform.position.z, 2);
		// A passed platform is destroyed and dropped from the list; the newest copy lies two to
		// three platform lengths ahead, one length past the one before it.
		Until(() => first == null);
		Assert.DoesNotContain(first, player.PlatformList);
		Transform newest = player.platformcreator.NewPlatformCopy;
		Assert.InRange(newest.position.z, 2 * player.comlength, 3 * player.comlength);
		Assert.Equal(newest.position.z - player.comlength, player.PlatformList[player.PlatformList.Count - 2].transform.position.z, 2);

		// Going back to the menu clears the road, and none is laid in the frames after.
		Send("gotoMainMenu", false);
		Frames(1);
		Assert.Empty(player.PlatformList);
		Frames(5);
		Assert.Empty(player.PlatformList);
	}

	[Fact]
	public void UpJumpsDownSlidesALandingEndsTheJumpTiltSteers()
	{
		Launch();
		NewGame();
		// Up starts a jump: state 1, upward velocity upspeed and one jump clip; a collision once
		// state 2 is reached ends the jump and the run animation.
		Input.keysDown.Add(KeyCode.UpArrow);
		Frames(1);
		Assert.Equal(1, player.JumpState);
		Assert.Equal(player.upspeed, player.rigidbody.velocity.y);
		Assert.Equal(1, Played(player.acJump));
		Until(() => player.JumpState == 2);
		Send("OnCollisionEnter");
		Assert.Equal(0, player.JumpState);
		Assert.Equal(0, player.PlayerAnimation_iState);

		// Down slides: animation state 3 with the collider shortened to height 1, back to state 0
		// within 30 frames.
		Input.keysDown.Add(KeyCode.DownArrow);
		Frames(1);
		Assert.Equal(3, player.PlayerAnimation_iState);
		Assert.Equal(1f, player.GetComponent<CapsuleCollider>().height);
		Frames(30);
		Assert.Equal(0, player.PlayerAnimation_iState);

		// A tilt of 0.5 steers right but stays inside MovementLimits; a hard left tilt pins x at
		// -MovementLimits.
		Input.acceleration = new Vector3(0.5f, 0, 0);
		Frames(60);
		float x = player.transform.position.x;
		Assert.InRange(x, 1, player.MovementLimits);
		Input.acceleration = new Vector3(-10, 0, 0);
		Frames(90);
		Assert.Equal(-player.MovementLimits, player.transform.position.x, 2);
	}

	[Fact]
	public void TheRampStartsAFlightWithAirborneCoinsAndALandingEndsIt()
	{
		Launch();
		NewGame();
		// Only a trigger named coll starts a flight; a wall does not.
		Send("OnTriggerEnter", new GameObject("wall").GetComponent<Collider>());
		Frames(1);
		Assert.False(player.isFly);
		// Flight turns the collider off, sets the rise to flyupspeed less one frame of flyg_down,
		// and places a clone of the airborne coins 100 ahead, with Gem children.
		Send("OnTriggerEnter", new GameObject("coll").GetComponent<Collider>());
		Frames(1);
		Assert.True(player.isFly);
		Assert.False(player.collider.enabled);
		Assert.Equal(player.flyupspeed - player.flyg_down * Time.deltaTime, player.rigidbody.velocity.y, 3);
		Transform coins = null;
		foreach (GameObject go in Resources.FindObjectsOfTypeAll(typeof(GameObject)))
		{
			if (go.name.StartsWith("kongzhonghanbao") && go.name.EndsWith("(Clone)")) coins = go.transform;
		}
		Assert.Equal(100, coins.position.z);
		Assert.StartsWith("Gem[", coins.GetComponentsInChildren<Transform>()[1].name);
		float start = player.GameDistance;
		// 30 frames add 50, so flyzspeed covers 50 a second.
		Frames(30);
		Assert.Equal(player.flyzspeed, player.Speed);
		Assert.Equal(50, player.GameDistance - start, 2);

		// Once the collider is back, a landing ends the flight and restores normal speed.
		Until(() => player.collider.enabled);
		Send("OnCollisionEnter");
		Frames(1);
		Assert.False(player.isFly);
		Assert.Equal(player.normalspeed, player.Speed);

		// With no trail effect the collider comes back as well
		player.TrailEffect = null;
		Send("OnTriggerEnter", new GameObject("coll").GetComponent<Collider>());
		Frames(1);
		Assert.False(player.collider.enabled);
		Until(() => player.collider.enabled, 120);
	}

	[Fact]
	public void TheGunShootsAZombieInRangeReloadsAndTheZombieDies()
	{
		// At gun level 2 each shot takes 2 of the zombie's 11 life, so it takes six shots and
		// empties the six-round clip.
		PlayerPrefs.SetInt("Gun_Level1_0", 2);
		Launch();
		NewGame();
		Zombie zombie = Scene.PlaceZombie(70, 0, 11);
		Until(() => zombie.Life < 11);
		Assert.Equal(9, zombie.Life);
		Assert.Same(zombie, player.Gun_lastShotZombie);
		Assert.Equal(5, Loaded());
		Assert.True(player.BloodGameObject.activeSelf);

		// A dead zombie leaves the target list and the last-shot field; the empty clip starts a
		// reload the next frame and is full within 30 frames.
		Until(() => zombie == null);
		Assert.Empty(player.GunZombileList);
		Assert.Null(player.Gun_lastShotZombie);
		Assert.Equal(0, Loaded());
		Assert.Equal(6, Played(player.acGunShouQiang));
		Frames(1);
		Assert.True(player.reload.activeSelf);
		Assert.False(player.BloodGameObject.activeSelf);
		Until(() => Loaded() == 6, 30);
	}

	/// <summary>
	/// Counts the ammo display's sprites named 4_2, which the test takes as loaded rounds.
	/// </summary>
	int Loaded()
	{
		return System.Array.FindAll(player.Gun_ZhiDanUI_trasZhiDan.GetComponentsInChildren<UISprite>(), sprite => sprite.spriteName == "4_2").Length;
	}

	[Fact]
	public void PowerUpsEndAfterTheirTimeAndSpeedMakesAHitHarmless()
	{
		Launch();
		NewGame();
		// With speed on, a hit neither reaches hit state 7 nor kills.
		Send("startSpeed");
		Send("startCitie");
		Assert.True(player.speed_effect.gameObject.activeSelf);
		Assert.True(player.asCiTieBG.isPlaying);
		Send("PlayerAniGotoBanState");
		Frames(6);
		Assert.NotEqual(7, player.PlayerAnimation_iState);
		Assert.False(player.PlayerIsDead());

		// Citie and its sound end after five seconds while speed still runs; speed ends three
		// seconds later, turning off its effect and restoring the body's normal material.
		Frames(5 * 30 + 2);
		Assert.False(player.isCitie());
		Assert.False(player.asCiTieBG.isPlaying);
		Assert.True(player.isSpeed());
		Frames(3 * 30);
		Assert.False(player.isSpeed());
		Assert.False(player.speed_effect.gameObject.activeSelf);
		Assert.Same(player.player_normalmat[0], player.player_body[0].renderer.material);
	}

	[Fact]
	public void AHitBringsTheBossABiteKillsAFallEndsTheRun()
	{
		Launch();
		NewGame();
		// Seven seconds in, a hit gives hit state 7 and one more boss roar; the player lives until
		// the boss bites, then dies within two seconds and is offered a rebirth.
		Frames(7 * 30 + 5);
		int roars = Played(player.acBoss);
		Send("PlayerAniGotoBanState");
		Frames(1);
		Assert.Equal(7, player.PlayerAnimation_iState);
		Assert.Equal(roars + 1, Played(player.acBoss));
		Frames(30);
		Assert.False(player.PlayerIsDead());
		Send("BossCheckBite");
		Until(() => player.PlayerIsDead(), 60);
		Assert.Equal("bite", player.BossGameObject.animation.lastPlayed);
		Assert.True(player.RebirthButton.activeSelf);

		Launch();
		NewGame();
		// Falling below the road ends the run at once with one game-over clip.
		player.transform.position = new Vector3(0, -60, 0);
		Frames(1);
		Assert.Equal(PlayerControls.UI_STATE_SCORE_END, player.UI_curState);
		Assert.Equal(1, Played(player.acGameOver));
	}

	[Fact]
	public void ReBirthChargesInStepsAndResumesThenTheScoreScreen()
	{
		PlayerPrefs.SetInt("TotalHambers", 3500);
		Launch();
		NewGame();
		// The first rebirth costs 300 of 3500, returns to the game state with the countdown
		// restarted, and gives speed once the run resumes.
		Send("PlayerDead");
		Frames(1);
		Send("ReBirth");
		Assert.Equal(3200, player.TotalHambers);
		Assert.False(player.PlayerIsDead());
		Assert.Equal(PlayerControls.UI_STATE_GAME, player.UI_curState);
		Assert.Equal(0, player.UI_GAME_321_starttimer);
		Until(() => player.isNormalGame());
		Assert.True(player.isSpeed());

		// The second costs 3000, leaving 200; the third needs 30000, so the player stays dead and
		// the score screen comes DEAD_TIME seconds after death, not a frame sooner.
		Send("PlayerDead");
		Send("ReBirth");
		Assert.Equal(200, player.TotalHambers);
		Until(() => player.isNormalGame());
		Send("PlayerDead");
		Send("ReBirth");
		Assert.Equal(200, player.TotalHambers);
		Assert.True(player.PlayerIsDead());
		Frames((int)(player.DEAD_TIME * 30) - 1);
		Assert.Equal(PlayerControls.UI_STATE_GAME, player.UI_curState);
		Frames(2);
		Assert.Equal(PlayerControls.UI_STATE_SCORE_END, player.UI_curState);
		Assert.True(player.ui_score_end.activeSelf);
	}

	[Fact]
	public void PauseFreezesPhysicsUntilTheResumeCountdownEnds()
	{
		Launch();
		NewGame();
		Send("PlayerDead");
		Until(() => player.UI_curState == PlayerControls.UI_STATE_SCORE_END);
		Frames(1);
		NewGame();
		Assert.True(player.PauseButton.activeSelf);
		Assert.Equal(-9.81f, Physics.gravity.y);
		// Pausing zeroes gravity and holds the body still, so 30 frames add no distance.
		player.rigidbody.velocity = new Vector3(0, -3, 0);
		Send("OnApplicationPause");
		Assert.Equal(PlayerControls.UI_STATE_PAUSE, player.UI_curState);
		Assert.Equal(0, Physics.gravity.y);
		float distance = player.GameDistance;
		Frames(30);
		Assert.Equal(distance, player.GameDistance);
		Assert.Equal(0, player.rigidbody.velocity.y);

		// Gravity stays off through the resume countdown, still after 60 frames; it and the -3
		// velocity held at pause come back once the run is normal.
		Send("gotoResumeGame", false);
		Frames(60);
		Assert.Equal(0, Physics.gravity.y);
		Until(() => player.isNormalGame());
		Assert.Equal(-9.81f, Physics.gravity.y);
		Assert.Equal(-3, player.rigidbody.velocity.y);
		Assert.False(player.isPause);
	}

	[Fact]
	public void TheScoreEndKeepsTheBestAndBoxesCreditWhatTheyShow()
	{
		// Two seconds at 20 a second beat the best of 30, so this distance is saved as the best
		// and reported as a score.
		PlayerPrefs.SetInt("HighestScore_maxdistance", 30);
		Launch();
		NewGame();
		Frames(60);
		int distance = (int)player.GameDistance;
		// Each box waits for a tap, shows coins or, when the coin label is empty, a card, and
		// moves on at a second tap; the score screen then credits what was shown.
		player.GameBoxs = 2;
		Send("PlayerDead");
		Until(() => player.UI_curState == PlayerControls.UI_STATE_OPENBOX);
		Assert.True(player.ui_openbox.activeSelf);
		int coins = 0, cards = 0;
		for (int box = 0; box < 2; box++)
		{
			Until(() => player.UI_OpenBox_Tap.text == "Tap to open");
			Input.mouseButtonDown = true;
			Until(() => player.UI_OpenBox_Tap.text == "Tap to Continue");
			string shown = player.UI_OpenBox_Coin.text;
			if (shown == "") cards++;
			else coins += int.Parse(shown.Replace(" Coins", ""));
			Input.mouseButtonDown = true;
			Frames(1);
		}
		Assert.Equal(PlayerControls.UI_STATE_SCORE_END, player.UI_curState);
		Assert.Equal(coins, player.GameHambers);
		Assert.Equal(cards, player.Daoju_startspeed1 + player.Daoju_startspeed2);
		Assert.Equal(distance, PlayerPrefs.GetInt("HighestScore_maxdistance"));
		Assert.Contains("GameCenter: score " + distance, log.ToString());
		Frames(1);
		Assert.Equal("Distance:" + distance + "m", player.UI_HighestScore_label3.text);
		Assert.Equal(coins, player.TotalHambers);

		// A run ended at once falls short of the best and leaves it unchanged.
		Send("gotoNewGame", false);
		Until(() => player.isNormalGame());
		Send("PlayerDead");
		Frames((int)(player.DEAD_TIME * 30) + 1);
		Assert.Equal(distance, PlayerPrefs.GetInt("HighestScore_maxdistance"));
	}

	[Fact]
	public void AStartSpeedCardRunsTheSpeedFromTheStart()
	{
		// With two first-kind cards only the first button shows; the second-kind press takes no
		// first-kind card, the first press uses one and saves 1, and speed starts when the
		// countdown ends with about ten seconds on its timer.
		PlayerPrefs.SetInt("Daoju_startspeed1", 2);
		Launch();
		Send("gotoNewGame", false);
		Assert.True(player.startspeed1.gameObject.activeSelf);
		Assert.False(player.startspeed2.gameObject.activeSelf);
		Send("StartSpeed2");
		Send("StartSpeed1");
		Assert.Equal(1, player.Daoju_startspeed1);
		Assert.Equal(1, PlayerPrefs.GetInt("Daoju_startspeed1"));
		Assert.False(player.startspeed1.gameObject.activeSelf);
		Assert.False(player.isSpeed());
		Until(() => player.isNormalGame());
		Assert.True(player.isSpeed());
		Assert.InRange(player.speed_daoju_timer, 9.9f, 10);
	}
}
