/*
 * End-to-end tests of the bowling game: each feeds text commands to Host.Run and checks what the
 * last GUI repaint drew, game state, and lines printed to the console. Scene objects and statics
 * such as menu.name1 and Time.timeScale live on between tests, so each test loads a level first.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test drives the game as the start program does, frame by frame, with its own PlayerPrefs file.
public class GameTests
{
	StringWriter output = new StringWriter();

	public GameTests()
	{
		// A new empty file, so every pref reads as 0 at first: sound on and the help screen not
		// yet seen.
		PlayerPrefs.path = Path.GetTempFileName();
		Console.SetOut(output);
	}

	static void Run(params string[] commands)
	{
		foreach (string command in commands)
			Host.Run(command);
	}

	static string Shown() { return string.Join("\n", GUI.drawn); }
	static Controller Camera() { return GameObject.Find("Main Camera").GetComponent<Controller>(); }
	static Rigidbody Ball() { return GameObject.Find("ball(Clone)").GetComponent<Rigidbody>(); }
	int Count(string line) { return output.ToString().Split('\n').Count(l => l == line); }

	static int Standing()
	{
		Transform rack = GameObject.Find("pins(Clone)").transform;
		// A pin stands while it is live and still at the 270 degree angle the rack is built with;
		// the hit command sets it to zero.
		return Enumerable.Range(0, 10).Count(i => rack.GetChild(i).gameObject != null && rack.GetChild(i).localEulerAngles.x == 270);
	}

	const string Strike = "hit 1 2 3 4 5 6 7 8 9 10";

	// One ball: a throw and its contacts; returns what showed with the banner half grown and then the scoreboard,
	// which it taps away, waiting until the next throw can go.
	static string Roll(params string[] contacts)
	{
		Run("swipe 640 700 640 300");
		Run(contacts);
		// At a step of 1/60 s, wait 2.5 runs 150 frames and wait 1 another 60.
		Run("wait 2.5");
		string banner = Shown();
		Run("wait 1");
		string board = Shown();
		// The tap closes the scoreboard, and the next throw is taken only a second later, so 1.1 s
		// leaves some room.
		Run("click 640 400", "wait 1.1");
		return banner + "\n" + board;
	}

	static void NewGame()
	{
		// Marks the help screen as seen, so the new game starts ready to throw.
		PlayerPrefs.SetInt("ft", 1);
		Host.Load("game");
	}

	[Fact]
	public void Menu_names_ball_and_sound_carry_into_the_game()
	{
		Host.Load("menu");
		// Eight backspaces clear the eight characters of the default name before the new one is
		// typed.
		Run("click 640 140", "type \\b\\b\\b\\b\\b\\b\\b\\bANNA", "click 640 240", "type \\b\\b\\b\\b\\b\\b\\b\\bBOB");
		// 640,380 falls on the second ball button, giving tex2; 400,580 turns sound off, which is
		// why no sound line shows; 800,580 is play.
		Run("click 640 380", "click 400 580", "click 800 580");
		Assert.Contains("label ANNA (0,10,220,131)", GUI.drawn);
		Assert.Contains("label BOB (1060,10,220,131)", GUI.drawn);
		Assert.Equal("tex2", Camera().ball_mat.mainTexture.name);

		Run("click 640 400", "swipe 640 700 640 300");
		Assert.True(Ball().velocity.z > 0);
		Assert.DoesNotContain("sound:", output.ToString());
	}

	[Fact]
	public void Game_start_puts_the_chosen_ball_on_racks_ten_pins_and_shows_help_until_tapped()
	{
		menu.ball_sel = 2;
		Host.Load("game");
		Assert.Equal("tex3", Camera().ball_mat.mainTexture.name);
		Assert.Equal(0, Ball().velocity.z);
		Assert.Equal(10, Standing());
		Assert.Contains("texture help_bg (0,0,1280,800)", GUI.drawn);

		Run("click 640 400");
		Assert.DoesNotContain("texture help_bg (0,0,1280,800)", GUI.drawn);
		Assert.Equal(1, PlayerPrefs.GetInt("ft"));

		Host.Load("game");
		Assert.DoesNotContain("texture help_bg (0,0,1280,800)", GUI.drawn);
	}

	[Fact]
	public void Pause_shows_an_ad_and_stops_time_until_resumed_and_restarts_or_leaves()
	{
		NewGame();
		Run("escape", "swipe 640 700 640 300");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("texture gamepaused", Shown());
		Assert.Equal(0, Ball().velocity.z);
		Run("escape");
		Assert.Equal(1, Time.timeScale);

		Run("click 640 140");
		Assert.Equal(0, Time.timeScale);
		Run("click 960 442");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(2, Count("ad: interstitial shown"));

		Run("click 640 140", "click 640 442");
		Assert.Equal(2, Count("level: game"));
		Run("click 640 140", "click 319 442");
		Assert.Equal(1, Count("level: menu"));
		Assert.Equal(0, Count("sound: drop"));
	}

	[Fact]
	public void Upward_swipe_throws_swinging_with_its_lean_and_other_swipes_do_nothing()
	{
		NewGame();
		Run("swipe 640 300 640 700", "swipe 640 700 640 300 25");
		Assert.Equal(0, Ball().velocity.z);

		// Only the first swipe throws, as the single drop sound shows; its rightward lean gives a
		// positive sideways speed.
		Run("swipe 640 700 700 300", "wait 1", "swipe 640 700 580 300", "wait 1");
		Assert.True(Ball().velocity.z > 0);
		Assert.True(Ball().velocity.x > 0);
		Assert.True(GameObject.Find("Main Camera").transform.position.z > -1440);
		Assert.Equal(1, Count("sound: drop"));

		NewGame();
		Run("swipe 640 700 580 300", "wait 1");
		Assert.True(Ball().velocity.x < 0);
	}

	[Fact]
	public void Frames_count_knocked_pins_alternate_players_and_mark_strikes_and_spares()
	{
		NewGame();
		Roll("hit 1 2 3 4");
		Assert.Equal(4, Count("sound: hitss"));
		Assert.Equal(6, Standing());
		// Pin 8 is tipped only slightly off upright; the board still counts 3 for the second ball,
		// so this tilt is not scored as a fall.
		GameObject.Find("pins(Clone)").transform.GetChild(7).localEulerAngles = new Vector3(270.01f, 0, 0);
		string board = Roll("hit 5 6 7");
		Assert.Contains("label 4 (266,188,36,33)", board);
		Assert.Contains("label 3 (303,188,36,33)", board);
		Assert.Contains("label 7 (266,215,75,55)", board);
		Assert.Equal(10, Standing());
		Assert.Contains("texture score_bg_rite_wari", Shown());
		Assert.Contains("label FRAME : 1 (0,10,1280,70)", GUI.drawn);

		// Players alternate frames: this strike is the second player's first frame, and the first
		// player's second frame is 6 then 4, a spare.
		Assert.Contains("texture strike", Roll(Strike));
		Roll("hit 1 2 3 4 5 6");
		Assert.Contains("texture spare", Roll("hit 7 8 9 10"));
	}

	[Fact]
	public void The_pit_removes_what_falls_in_and_scores_a_ball_that_met_no_pin()
	{
		NewGame();
		Assert.Contains("texture pc0", Roll("pit ball"));

		Run("swipe 640 700 640 300", "hit 1 2", "pit 3");
		Assert.True(GameObject.Find("pins(Clone)").transform.GetChild(2).gameObject == null);
		Run("pit ball");
		Assert.True(GameObject.Find("ball(Clone)") == null);
		Run("wait 3.5");
		// The second ball scores 3: pins 1 and 2 hit and pin 3 in the pit.
		Assert.Contains("label 3 (303,188,36,33)", GUI.drawn);
		Assert.Contains("label 0 (266,513,36,33)", GUI.drawn);
		Assert.Equal(1, Count("sound: woo"));
	}

	[Fact]
	public void Scoreboard_follows_the_banner_adds_bonuses_and_a_tap_unlocks_the_next_throw_a_second_later()
	{
		NewGame();
		// The first player has strike, strike, then 7 and 2: 10+10+7, 10+7+2 and 9 make 55; the
		// second has 4 and 6, a spare, then 6 and 0: 16 and 6 make 22.
		Roll(Strike);
		Roll("hit 1 2 3 4");
		Roll("hit 5 6 7 8 9 10");
		Roll(Strike);
		Roll("hit 1 2 3 4 5 6");
		Roll("pit ball");
		Roll("hit 1 2 3 4 5 6 7");
		Run("swipe 640 700 640 300", "hit 8 9", "wait 2.5");
		Assert.DoesNotContain("texture sc1_star", Shown());
		Run("wait 1");
		Assert.Contains("texture sc1_star (160,100,960,203)", GUI.drawn);
		Assert.Contains("label 55 (1025,180,75,88)", GUI.drawn);
		Assert.Contains("label 22 (1025,505,75,88)", GUI.drawn);

		Run("click 640 400", "wait 0.5", "swipe 640 700 640 300");
		Assert.DoesNotContain("texture sc1_star", Shown());
		Assert.Equal(0, Ball().velocity.z);
		Run("wait 0.5", "swipe 640 700 640 300");
		Assert.True(Ball().velocity.z > 0);
	}

	[Fact]
	public void After_ten_frames_each_the_game_is_over_with_the_winner_or_a_draw()
	{
		menu.name1 = "ANNA";
		menu.name2 = "BOB";
		NewGame();
		// Nineteen strikes give the first player ten frames and the second nine; two pit balls end
		// the second's tenth. With no bonus balls after the tenth, 8×30+20+10 makes 270 and
		// 7×30+20+10 makes 240.
		for (int i = 0; i < 19; i++)
			Roll(Strike);
		Roll("pit ball");
		Roll("pit ball");
		Assert.Contains("label ANNA WINS (0,310,1280,100)", GUI.drawn);
		Assert.Contains("label ANNA : 270 (190,400,450,100)", GUI.drawn);
		Assert.Contains("label BOB : 240 (640,400,450,100)", GUI.drawn);
		Assert.Equal(1, Count("ad: interstitial shown"));
		Run("escape");
		Assert.Equal(1, Count("ad: interstitial shown"));

		Run("click 821 542");
		for (int i = 0; i < 20; i++)
			Roll(Strike);
		Assert.Contains("label GAME DRAW... (0,310,1280,100)", GUI.drawn);
	}
}
