using System.IO;
using UnityEngine;
using Xunit;

public class GameTests
{
	public GameTests()
	{
		PlayerPrefs.path = Path.GetTempFileName();
	}

	static void Frame(bool down, bool held, bool up, float x, float y)
	{
		Input.down = down;
		Input.held = held;
		Input.up = up;
		Input.mousePosition = new Vector3(x, Screen.height - y, 0);
		Engine.Frame();
	}

	static void Load(string level)
	{
		Application.LoadLevel(level);
		Frame(false, false, false, 0, 0);
		Frame(false, false, false, 0, 0);
	}

	[Fact]
	public void Game_start_puts_the_chosen_ball_on_racks_ten_pins_and_shows_help_until_tapped()
	{
		menu.ball_sel = 2;
		Load("game");
		Assert.Equal("tex3", GameObject.Find("Main Camera").GetComponent<Controller>().ball_mat.mainTexture.name);
		Assert.NotNull(GameObject.Find("ball(Clone)"));
		Transform rack = GameObject.Find("pins(Clone)").transform;
		for (int i = 0; i < 10; i++)
			Assert.Equal(270, rack.GetChild(i).localEulerAngles.x);
		Assert.Contains("texture help_bg (0,0,1280,800)", GUI.drawn);

		Frame(true, true, false, 640, 400);
		Frame(false, true, false, 640, 400);
		Frame(false, false, true, 640, 400);
		Assert.DoesNotContain("texture help_bg (0,0,1280,800)", GUI.drawn);
		Assert.Equal(1, PlayerPrefs.GetInt("ft"));

		Load("game");
		Assert.DoesNotContain("texture help_bg (0,0,1280,800)", GUI.drawn);
	}
}
