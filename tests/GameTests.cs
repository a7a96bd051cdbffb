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

	[Fact]
	public void Menu_names_ball_and_sound_carry_into_the_game()
	{
		Host.Load("menu");
		Run("click 640 140", "type \\b\\b\\b\\b\\b\\b\\b\\bANNA", "click 640 240", "type \\b\\b\\b\\b\\b\\b\\b\\bBOB");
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
		Transform rack = GameObject.Find("pins(Clone)").transform;
		for (int i = 0; i < 10; i++)
			Assert.Equal(270, rack.GetChild(i).localEulerAngles.x);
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
		PlayerPrefs.SetInt("ft", 1);
		Host.Load("game");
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
}
