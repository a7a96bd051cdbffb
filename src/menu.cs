using UnityEngine;

public class menu : MonoBehaviour
{
	public static int ball_sel;
	public static string name1 = "PLAYER 1";
	public static string name2 = "PLAYER 2";
}
