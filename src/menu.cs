/*
 * Draws the menu in a 1280 by 800 layout scaled to the screen: two name fields, three ball buttons
 * with a label for the chosen one, a sound toggle and a play button that loads level "game". The
 * chosen ball and both names are static, so they outlast the level change.
 */
using UnityEngine;

public class menu : MonoBehaviour
{
	public static int ball_sel;
	public static string name1 = "PLAYER 1";
	public static string name2 = "PLAYER 2";

	public GUIStyle field;
	public GUIStyle ball1;
	public GUIStyle ball2;
	public GUIStyle ball3;
	public GUIStyle sound_on;
	public GUIStyle sound_off;
	public GUIStyle play;

	public Texture menu_bg;

	private float native_width = 1280;
	private float native_height = 800;

	void OnGUI()
	{
		// At a 640 by 400 screen rx and ry are 0.5, so the name field at 340,100 lands at 170,50.
		float rx = Screen.width / native_width;
		float ry = Screen.height / native_height;
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(rx, ry, 1));

		GUI.DrawTexture(new Rect(0,0,native_width,native_height),menu_bg);

		name1 = GUI.TextField(new Rect(340,100,600,80), name1, field);
		name2 = GUI.TextField(new Rect(340,200,600,80), name2, field);

		if(GUI.Button(new Rect(340,320,180,120), "", ball1))
		ball_sel = 0;

		if(GUI.Button(new Rect(550,320,180,120), "", ball2))
		ball_sel = 1;

		if(GUI.Button(new Rect(760,320,180,120), "", ball3))
		ball_sel = 2;

		GUI.Label(new Rect(340,450,600,50), "BALL " + (ball_sel + 1), field);

		// "sound" at 0 means on, 1 off; Controller reads it before each sound.
		if(GUI.Button(new Rect(340,540,242,84), "", PlayerPrefs.GetInt("sound") == 0 ? sound_on : sound_off))
		PlayerPrefs.SetInt("sound", 1 - PlayerPrefs.GetInt("sound"));

		if(GUI.Button(new Rect(698,540,242,84), "", play))
		Application.LoadLevel("game");
	}
}
