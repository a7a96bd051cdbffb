/*
 * Runs a two-player ten-pin bowling match from one camera object: it reads a swipe, throws and
 * steers the ball, waits for the pins to settle, counts and scores them, and draws the HUD,
 * banners, scoreboard, pause and game-over screens. A throw moves through shared flags in order:
 * flick and canplay lock input, the static touched flag starts settle_delay, settling lets Update
 * poll pin speeds, and regen counts pins and sets a banner flag. OnGUI grows that banner, then
 * freezes time and shows the scoreboard. Closing the scoreboard runs cam_wapis, which sets canplay
 * again for the next throw.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class Controller : MonoBehaviour
{
    public GameObject ball_pre;
    private GameObject ball;

    public GameObject pin_pre;
    private GameObject pin;

    public GameObject machine1;
    public GameObject machine2;

	private GameObject pin1;
	private GameObject pin2;
	private GameObject pin3;
	private GameObject pin4;
	private GameObject pin5;
	private GameObject pin6;
	private GameObject pin7;
	private GameObject pin8;
	private GameObject pin9;
	private GameObject pin10;
	
	/// <summary>
	/// Mouse position at press and at the latest held frame; a throw needs endPos above startPos,
	/// so the drag must end higher on screen than it began.
	/// </summary>
	private Vector2 startPos;
    private Vector2 endPos;
	
	/// <summary>
	/// Records whose turn regen just handled, so the scoreboard stars that player even after p1turn
	/// has flipped.
	/// </summary>
	private bool p1_rolled;	
	private bool help_show;
	private bool spare_show;
	private bool strike_show;
	private bool pin_show;
	
	private bool p1win;
	private bool p1turn;
    private bool settling;
	
	private bool isgo;
	private bool isgp;
	private bool show_score;
	private bool canplay;
	private bool flick;
	
	/// <summary>
	/// Static so it can be set without a reference to this component; Update clears it as soon as
	/// it sees it true, so each set starts one settle_delay.
	/// </summary>
	[NonSerialized]
	public static bool touched;	
	
    /// <summary>
    /// Loop counter for scheduling swing coroutines; it is a field but only used inside that loop.
    /// </summary>
    private int index;
	private int calls;
    /// <summary>
    /// Pins still standing after the latest count; regen resets it to 10 before every count.
    /// </summary>
    private int remaining = 10;
    /// <summary>
    /// Balls thrown in the current frame; regen treats 2 or more as the frame's second ball and
    /// resets it to 0 after a strike or second ball.
    /// </summary>
    private int shots;
	
	private int total1;
	private int total2;
	
	/// <summary>
	/// Pin count of each frame's first ball, 10 for a strike; 12 slots so the strike bonus can read
	/// two frames past frame 9 (index 11) without going out of range.
	/// </summary>
	private int[] score1 = new int[12];
	private int[] score2 = new int[12];
	/// <summary>
	/// Pin count of each frame's second ball, 0 after a strike.
	/// </summary>
	private int[] score11 = new int[12];
	private int[] score22 = new int[12];
	/// <summary>
	/// Per-frame raw sums of both balls, without bonuses, filled by score_calculator.
	/// </summary>
	private int[] tscore1 = new int[10];
	private int[] tscore2 = new int[10];
	
	/// <summary>
	/// Used as the current frame index for each player; it rises by one when a frame ends, and the
	/// game ends once both reach 10.
	/// </summary>
	public int wari1;
	public int wari2;
	
	/// <summary>
	/// Swipe direction samples in degrees, one per frame the button is held; its size also limits
	/// how long a swipe may last.
	/// </summary>
	public UnityScript.Lang.Array angle = new UnityScript.Lang.Array();
	
	/// <summary>
	/// Banner animation from 0 to 1, shared by the spare, strike and pin-count banners and reset to
	/// 0 when each finishes.
	/// </summary>
	private float banner_progress;
	
	private float banner_height;
	private float banner_width;
	/// <summary>
	/// Cumulative delay handed to each action coroutine as it starts, so sample i fires at (i + 1)
	/// * 0.07 seconds.
	/// </summary>
	private float time_call;
	private float height;
    private float power;
	
	/// <summary>
	/// OnGUI lays out every rect in this 1280 x 800 space and scales it to the real screen.
	/// </summary>
	private float native_width = 1280;
    private float native_height = 800;
    /// <summary>
    /// Forward push along z applied once when the ball is released.
    /// </summary>
    private float force_factor = 585000;
    /// <summary>
    /// Multiplier on the sideways push; a swipe angle of 45 degrees gives (180 - 45) * 60 = 8100 to
    /// the right.
    /// </summary>
    private float swing_factor = 60;
	
	public GUIStyle gos;
	public GUIStyle ns;
	public GUIStyle sls;
	public GUIStyle ls;
	public GUIStyle pins;
	public GUIStyle pause;
	public GUIStyle ssb;
	
	public GUIStyle resume;
	public GUIStyle restart;
	public GUIStyle mmenu;
	
	public Texture frame_bg;
	public Texture help_bg;
	public Texture go_text;
	public Texture gameover;
	public Texture gamepaused;
	
	public Texture[] pc = new Texture[10];
	public Texture dark;
	public Texture sc2;
	public Texture sc1;
	public Texture sc1_star;
	public Texture sc2_star;
	
	public Texture strike;
	
	public Texture spare;
	
	public Texture score_bg_left;
	public Texture score_bg_rite;
	
	public Texture score_bg_left_wari;
	public Texture score_bg_rite_wari;
	
	public AudioClip drop;
	public AudioClip hitss;
	public AudioClip hit_sound;
	public AudioClip small_clap;
	public AudioClip spare_strike;
	public AudioClip go_clap;
	public AudioClip woo;
	
	public Material ball_mat;
	
	public Texture2D tex1;
	public Texture2D tex2;
	public Texture2D tex3;
	
	/// <summary>
	/// Sets up one match: picks the ball texture, spawns the ball and a pin rack, and keeps the
	/// rack's first ten children as the pins.
	/// </summary>
	void Start()
    {		
		// Pause and game over leave timeScale at 0, and it carries over when the scene is
		// reloaded, so it is reset here.
		Time.timeScale = 1;
		
		if(menu.ball_sel == 0)
		ball_mat.mainTexture = tex1;
		
		else if(menu.ball_sel == 1)
		ball_mat.mainTexture = tex2;
		
		else
		ball_mat.mainTexture = tex3;
		
		// The help overlay shows until it is tapped once, which stores 1 under this key.
		if(PlayerPrefs.GetInt("ft",0) == 0)
		help_show = true;
		
		p1turn = true;
		ball = Instantiate(ball_pre);
		pin = Instantiate(pin_pre);
		
		// The pins are taken by child order, so the prefab must have at least ten children with
		// the pins first.
		pin1 = pin.transform.GetChild(0).gameObject;
		pin2 = pin.transform.GetChild(1).gameObject;
		pin3 = pin.transform.GetChild(2).gameObject;
		pin4 = pin.transform.GetChild(3).gameObject;
		pin5 = pin.transform.GetChild(4).gameObject;
		pin6 = pin.transform.GetChild(5).gameObject;
		pin7 = pin.transform.GetChild(6).gameObject;
		pin8 = pin.transform.GetChild(7).gameObject;
		pin9 = pin.transform.GetChild(8).gameObject;
		pin10 = pin.transform.GetChild(9).gameObject;
		
		canplay = true;
    }
	
	/// <summary>
	/// Each frame: starts settling when touched was set, checks whether the pins have stopped,
	/// toggles pause on Escape, and reads the swipe while canplay is true.
	/// </summary>
	void Update()
	{	
		if(touched == true)
		{
			touched = false;
			StartCoroutine(settle_delay());
		}
		
		// The empty branches mean a pin is still moving at 0.5 or more; regen starts only when all
		// ten are slower or already destroyed, and clearing settling first keeps it from starting
		// again next frame.
		if (settling)
        {
            if (pin1 != null && pin1.GetComponent<Rigidbody>().velocity != Vector3.zero &&
                pin1.GetComponent<Rigidbody>().velocity.magnitude >= 0.5)
            {
            }
            else if (pin2 != null && pin2.GetComponent<Rigidbody>().velocity != Vector3.zero &&
                pin2.GetComponent<Rigidbody>().velocity.magnitude >= 0.5)
            {
            }
            else if (pin3 != null && pin3.GetComponent<Rigidbody>().velocity != Vector3.zero &&
                pin3.GetComponent<Rigidbody>().velocity.magnitude >= 0.5)
            {
            }
            else if (pin4 != null && pin4.GetComponent<Rigidbody>().velocity != Vector3.zero &&
                pin4.GetComponent<Rigidbody>().velocity.magnitude >= 0.5)
            {
            }
            else if (pin5 != null && pin5.GetComponent<Rigidbody>().velocity != Vector3.zero &&
                pin5.GetComponent<Rigidbody>().velocity.magnitude >= 0.5)
            {
            }
            else if (pin6 != null && pin6.GetComponent<Rigidbody>().velocity != Vector3.zero &&
                pin6.GetComponent<Rigidbody>().velocity.magnitude >= 0.5)
            {
            }
            else if (pin7 != null && pin7.GetComponent<Rigidbody>().velocity != Vector3.zero &&
                pin7.GetComponent<Rigidbody>().velocity.magnitude >= 0.5)
            {
            }
            else if (pin8 != null && pin8.GetComponent<Rigidbody>().velocity != Vector3.zero &&
                pin8.GetComponent<Rigidbody>().velocity.magnitude >= 0.5)
            {
            }
            else if (pin9 != null && pin9.GetComponent<Rigidbody>().velocity != Vector3.zero &&
                pin9.GetComponent<Rigidbody>().velocity.magnitude >= 0.5)
            {
            }
            else if (pin10 != null && pin10.GetComponent<Rigidbody>().velocity != Vector3.zero &&
				pin10.GetComponent<Rigidbody>().velocity.magnitude >= 0.5)
            {
            }
            else
            {
                settling = false;
                StartCoroutine(regen());
            }
        }
		
		// Escape toggles pause, except on the game-over screen.
		if(Input.GetKeyUp(KeyCode.Escape) && !isgo)
		{
			if(isgp)
			{
				Time.timeScale = 1;
				isgp = false;
			}
			
			else if(!isgp)
			{
				AdsManager.SharedObject().ShowAdmobInterstitial();
				Time.timeScale = 0;
				isgp = true;
			}
		}
		
		if(canplay)
		{
			// Press clears the old samples; holding adds one angle per frame; release decides
			// whether the swipe counts as a throw.
			if (Input.GetMouseButtonDown(0))
			{
				angle.Clear();
                startPos = Input.mousePosition;
			}
			
			else if (Input.GetMouseButtonUp(0))
			{
				// A throw needs fewer than 25 held frames, an upward drag, no ball already in
				// flight and an unpaused game; otherwise the samples are dropped.
				if(angle.length < 25 && endPos.y > startPos.y && !flick && Time.timeScale == 1)
				{
	                time_call = 0;		
					
	                flick = true;
                    canplay = false;	
                    			
	                StartCoroutine(cam_move());
					
					// Spin about x and a fixed forward force start the ball; the sideways steering
					// comes later from the action coroutines.
					ball.GetComponent<Rigidbody>().AddTorque(500000,0,0);
					ball.GetComponent<Rigidbody>().AddForce(0, 0, force_factor);
						
					if(PlayerPrefs.GetInt("sound") == 0)
						GetComponent<AudioSource>().PlayOneShot(drop);
						
					shots++;
						
					// Replays the swipe on the ball: each sample becomes a coroutine, and each
					// start raises time_call by 0.07 s, so the nudges follow the order the swipe
					// was drawn in.
					for (index = 0; index < angle.length; index++)
	                {
	                    time_call += 0.07f;	
	                    
	                    StartCoroutine(action((float)angle[index]));
	                }
				}
                angle.Clear();
			}
					
			else if (Input.GetMouseButton(0))
			{
				endPos = Input.mousePosition;
				// Angle of the drag from start to the current point, from -180 to 180; 90 is
				// straight up, below 90 leans right and above 90 leans left.
				angle.Add((Mathf.Atan2(endPos.y - startPos.y, endPos.x - startPos.x) * 180 / Mathf.PI));
			}
		}
	}
	
	void hit_pin()
	{
		GetComponent<AudioSource>().PlayOneShot(hitss);
	}
	
	/// <summary>
	/// Plays the crowd sound, then after two seconds shows the final screen and freezes time.
	/// </summary>
	IEnumerator game_over()
	{
		if(PlayerPrefs.GetInt("sound") == 0)
		GetComponent<AudioSource>().PlayOneShot(go_clap);
		
		yield return new WaitForSeconds(2);
		isgo = true;
		AdsManager.SharedObject().ShowAdmobInterstitial();
		Time.timeScale = 0;
	}
	
	/// <summary>
	/// Rebuilds frame sums and totals from the ball counts each time it is called, so calling it
	/// every GUI pass does not add bonuses twice.
	/// </summary>
	void score_calculator()
	{		
		for(int x = 0;x < 10;x++)
		{
			// Raw pins per frame; bonuses go only into total1 and total2, not into these cells.
			tscore1[x] = score1[x] + score11[x];
			tscore2[x] = score2[x] + score22[x];
		}
		
		total1 = tscore1[0] + tscore1[1] + tscore1[2] + tscore1[3] + tscore1[4] + tscore1[5] + tscore1[6] + tscore1[7] + tscore1[8] + tscore1[9];
		total2 = tscore2[0] + tscore2[1] + tscore2[2] + tscore2[3] + tscore2[4] + tscore2[5] + tscore2[6] + tscore2[7] + tscore2[8] + tscore2[9];
		
		// Adds bowling bonuses: a strike adds the next two balls and a spare adds the next ball.
		// For example, a strike followed by 3 and 4 gives 10 + 7 + 7 = 24 over two frames.
		for(int y = 0;y < 10;y++)
		{
			if(score1[y] == 10)
			{
				// After two strikes in a row, the second bonus ball is the first ball of the frame
				// after next.
				if(score1[y+1] == 10)
				total1 = total1 + 10 + score1[y+2];
				
				else
				total1 = total1 + score1[y+1] + score11[y+1];
			}
			
			else if(tscore1[y] == 10)
			{
				// A spare frame adds only the next frame's first ball.
				total1 += score1[y+1];
			}
			
			if(score2[y] == 10)
			{
				if(score2[y+1] == 10)
				total2 = total2 + 10 + score2[y+2];
				
				else
				total2 = total2 + score2[y+1] + score22[y+1];
			}
			
			else if(tscore2[y] == 10)
			{
				total2 += score2[y+1];
			}			
		}
	}
	
	/// <summary>
	/// Waits one second after the signal before Update starts polling pin speeds.
	/// </summary>
	IEnumerator settle_delay()
    {
        yield return new WaitForSeconds(1);
        settling = true;
    }
	
	/// <summary>
	/// Scores the throw that just ended: it counts standing pins, then either keeps the rack for a
	/// second ball or rebuilds it and moves to the next frame, and always spawns a new ball. Each
	/// branch also sets one banner flag for OnGUI.
	/// </summary>
	IEnumerator regen()
	{		
		// Store the turn before it may flip below, so the scoreboard stars the player who just
		// bowled.
		if(p1turn)
		p1_rolled = true;
		
		else
		p1_rolled = false;
			
		// Counting starts again from 10 each time; pins removed after the first ball count as down
		// again, so on a second ball remaining covers both balls.
		remaining = 10;		
        StartCoroutine(machine_move());
		
		yield return new WaitForSeconds(1);
			
		// A pin still standing keeps localEulerAngles.x within 5 degrees of 270, so one that only
		// settled or was nudged stays, and a pin tilted further counts as knocked. Knocked pins are
		// destroyed here so the next ball of the frame only faces the standing ones, and a pin
		// already destroyed counts as down again.
		if(pin1 != null)
		{
			if(Mathf.Abs(pin1.transform.localEulerAngles.x - 270) > 5)
			{
				Destroy(pin1);
				remaining--;
			}
		}
		
		else
		remaining--;
		
		if(pin2 != null)
		{
			if(Mathf.Abs(pin2.transform.localEulerAngles.x - 270) > 5)
			{
				Destroy(pin2);
				remaining--;
			}
		}
		
		else
		remaining--;
		
		if(pin3 != null)
		{
			if(Mathf.Abs(pin3.transform.localEulerAngles.x - 270) > 5)
			{
				Destroy(pin3);
				remaining--;
			}
		}
		
		else
		remaining--;
		 
		if(pin4 != null)
		{
			if(Mathf.Abs(pin4.transform.localEulerAngles.x - 270) > 5)
			{
				Destroy(pin4);
				remaining--;
			}
		}
		
		else
		remaining--;
		
		if(pin5 != null)
		{
			if(Mathf.Abs(pin5.transform.localEulerAngles.x - 270) > 5)
			{
				Destroy(pin5);
				remaining--;
			}
		}
		
		else
		remaining--;
		
		if(pin6 != null)
		{
			if(Mathf.Abs(pin6.transform.localEulerAngles.x - 270) > 5)
			{
				Destroy(pin6);
				remaining--;
			}
		}
		
		else
		remaining--;
		
		if(pin7 != null)
		{
			if(Mathf.Abs(pin7.transform.localEulerAngles.x - 270) > 5)
			{
				Destroy(pin7);
				remaining--;
			}
		}
		
		else
		remaining--;
		
		if(pin8 != null)
		{
			if(Mathf.Abs(pin8.transform.localEulerAngles.x - 270) > 5)
			{
				Destroy(pin8);
				remaining--;
			}
		}
		
		else
		remaining--;
		
		if(pin9 != null)
		{
			if(Mathf.Abs(pin9.transform.localEulerAngles.x - 270) > 5)
			{
				Destroy(pin9);
				remaining--;
			}
		}
		
		else
		remaining--;
		
		if(pin10 != null)
		{
			if(Mathf.Abs(pin10.transform.localEulerAngles.x - 270) > 5)
			{
				Destroy(pin10);
				remaining--;
			}
		}
		
		else
		remaining--;
				
		// Second ball of the frame: the rack is always rebuilt and the turn passes, whatever was
		// knocked.
		if(shots >= 2)
		{
			shots = 0;
			
			if(pin != null)
			Destroy(pin);
			
			pin = Instantiate(pin_pre);
			
			pin1 = pin.transform.GetChild(0).gameObject;
			pin2 = pin.transform.GetChild(1).gameObject;
			pin3 = pin.transform.GetChild(2).gameObject;
			pin4 = pin.transform.GetChild(3).gameObject;
			pin5 = pin.transform.GetChild(4).gameObject;
			pin6 = pin.transform.GetChild(5).gameObject;
			pin7 = pin.transform.GetChild(6).gameObject;
			pin8 = pin.transform.GetChild(7).gameObject;
			pin9 = pin.transform.GetChild(8).gameObject;
			pin10 = pin.transform.GetChild(9).gameObject;
			
			// All pins down after two balls is a spare; remaining is 0 here, so the second-ball
			// count is 10 minus the first-ball count.
			if (remaining == 0)
			{
                if(p1turn)
				{
					if(PlayerPrefs.GetInt("sound") == 0)
					GetComponent<AudioSource>().PlayOneShot(spare_strike);
					
					Debug.Log("P1 SPARE");
					spare_show = true;
					score11[wari1] = 10 - remaining - score1[wari1];
					wari1++;
					if(wari1 >= 10 && wari2 >= 10)
					StartCoroutine(game_over());					
				}
				
				else
				{
					if(PlayerPrefs.GetInt("sound") == 0)
					GetComponent<AudioSource>().PlayOneShot(spare_strike);
					
					Debug.Log("P2 SPARE");
					spare_show = true;
					score22[wari2] = 10 - remaining - score2[wari2];
					wari2++;
					if(wari1 >= 10 && wari2 >= 10)
					StartCoroutine(game_over());
				}
			}
			
			else if(p1turn)
			{
				Debug.Log("P1 : " + remaining);
				pin_show = true;
				// Because remaining spans both balls, subtract the first ball: 6 then 3 more
				// leaves remaining 1, so 10 - 1 - 6 = 3.
				score11[wari1] = 10 - remaining - score1[wari1];

				wari1++;
				if(PlayerPrefs.GetInt("sound") == 0)
					if(10 - remaining == 0)
					GetComponent<AudioSource>().PlayOneShot(woo);
					
					else
					GetComponent<AudioSource>().PlayOneShot(small_clap);
				
				if(wari1 >= 10 && wari2 >= 10)
				StartCoroutine(game_over());
			}
			
			else
			{
				Debug.Log("P2 : " + remaining);
				pin_show = true;
				score22[wari2] = 10 - remaining - score2[wari2];
				
				wari2++;
				if(PlayerPrefs.GetInt("sound") == 0)
					if(10 - remaining == 0)
					GetComponent<AudioSource>().PlayOneShot(woo);
					
					else
					GetComponent<AudioSource>().PlayOneShot(small_clap);
				
				if(wari1 >= 10 && wari2 >= 10)
				StartCoroutine(game_over());
			}
			
			// The turn passes after every second ball, so players take whole frames in turn.
			if(p1turn)
			p1turn = false;
			
			else
			p1turn = true;			
		}
		
		else if (remaining == 0)
        {
			// All ten down on the first ball is a strike: new rack, the frame ends at once and the
			// turn passes.
			shots = 0;
			
			if(pin != null)
			Destroy(pin);
			
			pin = Instantiate(pin_pre);
			pin1 = pin.transform.GetChild(0).gameObject;
			pin2 = pin.transform.GetChild(1).gameObject;
			pin3 = pin.transform.GetChild(2).gameObject;
			pin4 = pin.transform.GetChild(3).gameObject;
			pin5 = pin.transform.GetChild(4).gameObject;
			pin6 = pin.transform.GetChild(5).gameObject;
			pin7 = pin.transform.GetChild(6).gameObject;
			pin8 = pin.transform.GetChild(7).gameObject;
			pin9 = pin.transform.GetChild(8).gameObject;
			pin10 = pin.transform.GetChild(9).gameObject;
			
			if(p1turn)
			{
				if(PlayerPrefs.GetInt("sound") == 0)
				GetComponent<AudioSource>().PlayOneShot(spare_strike);
				
				Debug.Log("P1 STRIKE");
				strike_show = true;
				// A strike stores 10 as the first ball and 0 as the second.
				score1[wari1] = 10;
				score11[wari1] = 0;
				wari1++;
				if(wari1 >= 10 && wari2 >= 10)
				StartCoroutine(game_over());
			}
			
			else
			{
				if(PlayerPrefs.GetInt("sound") == 0)
				GetComponent<AudioSource>().PlayOneShot(spare_strike);
				
				Debug.Log("P2 STRIKE");
				strike_show = true;
				score2[wari2] = 10;
				score22[wari2] = 0;
				wari2++;
				if(wari1 >= 10 && wari2 >= 10)
				StartCoroutine(game_over());
			}
			
			if(p1turn)
			p1turn = false;
			
			else
			p1turn = true;
		}
		
		else if(p1turn)
		{
			// First ball without a strike: the count is recorded, the pins stay, and the same
			// player keeps the turn for the second ball.
			Debug.Log("P1 : " + remaining);
			pin_show = true;
			score1[wari1] = 10 - remaining;
			if(PlayerPrefs.GetInt("sound") == 0)
				if(10 - remaining == 0)
				GetComponent<AudioSource>().PlayOneShot(woo);
				
				else
				GetComponent<AudioSource>().PlayOneShot(small_clap);
		}
		
		else
		{
			Debug.Log("P2 : " + remaining);
			pin_show = true;
			score2[wari2] = 10 - remaining;
			if(PlayerPrefs.GetInt("sound") == 0)
				if(10 - remaining == 0)
				GetComponent<AudioSource>().PlayOneShot(woo);
				
				else
				GetComponent<AudioSource>().PlayOneShot(small_clap);
		}
		
		// Every count ends with a fresh ball, and clearing flick allows the next throw once
		// canplay is set again.
		if(ball != null)
		Destroy(ball);
		
        ball = Instantiate(ball_pre);
        flick = false;
	}
	
	/// <summary>
	/// Applies one swipe sample as a delayed sideways nudge; samples between 88 and 92 degrees
	/// (near straight up), and those at 0 or below, do nothing.
	/// </summary>
	IEnumerator action(float power)
	{	
        // flick is read only before the wait, so a nudge already waiting still fires even if regen
        // has cleared flick; the null check covers a ball destroyed in the meantime.
        if (power > 0 && power < 88 && flick == true)
		{	
	        yield return new WaitForSeconds(time_call);
			
			if(ball != null)
			{
				// Halving x velocity and zeroing y before each push keeps the nudges from building
				// up into a sharp swerve.
				ball.GetComponent<Rigidbody>().velocity = new Vector3(ball.GetComponent<Rigidbody>().velocity.x / 2, 0, ball.GetComponent<Rigidbody>().velocity.z);
				// Smaller angles push harder to the right: 10 degrees gives 170 * 60 = 10200, and
				// 80 degrees gives 6000.
				ball.GetComponent<Rigidbody>().AddForce(Vector3.right * (180 - power)* swing_factor);
				ball.GetComponent<Rigidbody>().AddTorque(500000,0,0);
			}
		}
		
		else if(power > 92 && power < 180 && flick == true)
		{	
		    yield return new WaitForSeconds(time_call);
			
			if(ball != null)
			{
				ball.GetComponent<Rigidbody>().velocity = new Vector3(ball.GetComponent<Rigidbody>().velocity.x / 2, 0, ball.GetComponent<Rigidbody>().velocity.z);
				// Left push grows with the angle: 100 degrees gives 6000, and 170 gives 10200.
				ball.GetComponent<Rigidbody>().AddForce(Vector3.left * power * swing_factor);
				ball.GetComponent<Rigidbody>().AddTorque(500000,0,0);
			}
        }
    }
	
	/// <summary>
	/// Half a second after release, the camera follows the ball down the lane over seven seconds.
	/// </summary>
	IEnumerator cam_move()
	{
		yield return new WaitForSeconds(0.5f);
		
		iTween.MoveTo(this.gameObject,new Vector3(0,100,750),7);
		iTween.RotateTo(this.gameObject,new Vector3(10,0,0),7);
	}
	
	/// <summary>
	/// Brings the camera back to the throwing spot and allows input again one second later.
	/// </summary>
	IEnumerator cam_wapis()
	{
		iTween.MoveTo(this.gameObject,new Vector3(0,150,-1440),2);
		iTween.RotateTo(this.gameObject,new Vector3(5,0,0),2);
		
		yield return new WaitForSeconds(1);
		canplay = true;
	}
	
	/// <summary>
	/// Lowers machine1 for one second and raises it again while regen counts.
	/// </summary>
	IEnumerator machine_move()
	{
		iTween.MoveTo(machine1,new Vector3(-0.5f,45,1182),1);
		
		yield return new WaitForSeconds(1);
		
		iTween.MoveTo(machine1,new Vector3(-0.5f,135,1182),1);
	}
	
	/// <summary>
	/// Draws one of three screens in priority order (game over, pause, then play), all in the 1280
	/// x 800 space.
	/// </summary>
	void OnGUI()
	{  
        // Scale factors that stretch the native layout to the real screen; a 1920 x 1200 screen
        // gives 1.5 on both axes.
        float rx = Screen.width / native_width;
        float ry = Screen.height / native_height;
        GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(rx, ry, 1));
		
		if(isgo)
		{
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),dark);
			GUI.DrawTexture(new Rect(155,179,970,442),gameover);
			
			GUI.DrawTexture(new Rect(640 - (go_text.width / 2),210,go_text.width,go_text.height),go_text);
			
			// Compares the same totals shown on the scoreboard; equal totals show a draw.
			if(total1 > total2)
			GUI.Label(new Rect(0,310,native_width,100),menu.name1 + " WINS", gos);
			
			else if(total1 < total2)
			GUI.Label(new Rect(0,310,native_width,100),menu.name2 + " WINS", gos);
			
			else if(total1 == total2)
			GUI.Label(new Rect(0,310,native_width,100),"GAME DRAW...",gos);
			
			GUI.Label(new Rect(190,400,450,100),menu.name1 + " : " + total1,ns);
			GUI.Label(new Rect(640,400,450,100),menu.name2 + " : " + total2,ns);
			
			// Both buttons reload a scene; Start resets timeScale, so the frozen game-over time
			// does not carry over.
			if (GUI.Button(new Rect(338,500,242,84), "",mmenu))
			{
				if(PlayerPrefs.GetInt("sound") == 0)
				GetComponent<AudioSource>().PlayOneShot(hit_sound);
				Application.LoadLevel("menu");
			}
			
			if (GUI.Button(new Rect(700,500,242,84), "",restart))
			{
				if(PlayerPrefs.GetInt("sound") == 0)
				GetComponent<AudioSource>().PlayOneShot(hit_sound);
				Application.LoadLevel(Application.loadedLevelName);
			}
		}
		
		else if(isgp)
		{
			// Pause screen: the resume button undoes what the pause button and Escape set.
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),dark);
			GUI.DrawTexture(new Rect(native_width / 2 - gamepaused.width / 2,native_height / 2 - gamepaused.height / 2 - 60,gamepaused.width,gamepaused.height),gamepaused);
			
			if (GUI.Button(new Rect(198,400,242,84), "",mmenu))
			{
				if(PlayerPrefs.GetInt("sound") == 0)
				GetComponent<AudioSource>().PlayOneShot(hit_sound);
				Application.LoadLevel("menu");
			}
			
			if (GUI.Button(new Rect(519,400,242,84), "",restart))
			{
				if(PlayerPrefs.GetInt("sound") == 0)
				GetComponent<AudioSource>().PlayOneShot(hit_sound);
				Application.LoadLevel(Application.loadedLevelName);
			}
			
			if (GUI.Button(new Rect(840,400,242,84), "",resume))
			{
				if(PlayerPrefs.GetInt("sound") == 0)
				GetComponent<AudioSource>().PlayOneShot(hit_sound);
				
				isgp = false;
				Time.timeScale = 1;
			}
		}
		
		else
		{
			// First-run help covers the whole screen; a tap anywhere closes it for good.
			if(help_show)
			{
				GUI.DrawTexture(new Rect(0,0,native_width,native_height),dark);
				GUI.DrawTexture(new Rect(0,0,native_width,native_height),help_bg);
				
				if (GUI.Button(new Rect(0,0,native_width,native_height), "",ls))
				{
					help_show = false;
					PlayerPrefs.SetInt("ft",1);
				}
			}
			
			// The scoreboard appears while time is frozen; a tap anywhere unfreezes time and
			// returns the camera.
			if(show_score)
			{
				GUI.DrawTexture(new Rect(0,0,native_width,native_height),dark);
				
				if (GUI.Button(new Rect(0,0,native_width,native_height), "",ls))
				{
					show_score = false;
					Time.timeScale = 1;
					StartCoroutine(cam_wapis());					
				}
				
				// Totals are recomputed here rather than in regen, so the board always matches the
				// stored ball counts.
				score_calculator();
				
				// Stars the card of the player who just bowled.
				if(p1_rolled)
				{
					GUI.DrawTexture(new Rect(160,100,960,203),sc1_star);
					GUI.DrawTexture(new Rect(160,426,960,203),sc2);
				}
				
				else
				{
					GUI.DrawTexture(new Rect(160,100,960,203),sc1);
					GUI.DrawTexture(new Rect(160,426,960,203),sc2_star);
				}
				
				GUI.Label(new Rect(300,95,110,131), menu.name1,ls);
				GUI.Label(new Rect(300,421,110,131), menu.name2,ls);				
				
				// Each frame column is 76 units wide from x = 266, so frame index 3 starts at 494;
				// the two ball counts share the top of a column and the raw sum sits below.
				for(int z = 0; z < 10;z++)
				{
					GUI.Label(new Rect(266 + (z * 76),188,36,33), score1[z].ToString(),sls);
					GUI.Label(new Rect(266 + (z * 76) + 37,188,36,33), score11[z].ToString(),sls);	
					
					GUI.Label(new Rect(266 + (z * 76),215,75,55), tscore1[z].ToString(),ls);					
					
					GUI.Label(new Rect(266 + (z * 76),513,36,33), score2[z].ToString(),sls);
					GUI.Label(new Rect(266 + (z * 76) + 37,513,36,33), score22[z].ToString(),sls);
					
					GUI.Label(new Rect(266 + (z * 76),540,75,55), tscore2[z].ToString(),ls);
				}
				
				GUI.Label(new Rect(1025,180,75,88),total1.ToString(),ls);				
				GUI.Label(new Rect(1025,505,75,88),total2.ToString(),ls);
			}
			
			else
			{
				// In-play HUD: the pause button freezes time the same way Escape does.
				if(GUI.Button(new Rect(590,90,100,100), "",pause))
				{
					Time.timeScale = 0;
					AdsManager.SharedObject().ShowAdmobInterstitial();
					isgp = true;
				}
				
				// The highlighted score panel marks whose turn it is.
				if(p1turn)
				{
					GUI.DrawTexture(new Rect(0,10,score_bg_left_wari.width,score_bg_left_wari.height),score_bg_left_wari);
					GUI.DrawTexture(new Rect(native_width - score_bg_rite.width,10,score_bg_rite.width,score_bg_rite.height),score_bg_rite);
				}
				
				else
				{
					GUI.DrawTexture(new Rect(0,10,score_bg_left.width,score_bg_left.height),score_bg_left);
					GUI.DrawTexture(new Rect(native_width - score_bg_rite_wari.width,10,score_bg_rite_wari.width,score_bg_rite_wari.height),score_bg_rite_wari);
				}
				
				GUI.Label(new Rect(0,10,220,131), menu.name1,ns);
				GUI.Label(new Rect(1060,10,220,131), menu.name2,ns);
				
				GUI.Label(new Rect(225,10,110,131), total1.ToString(),ns);
				GUI.Label(new Rect(945,10,110,131), total2.ToString(),ns);
				
				GUI.DrawTexture(new Rect((640 - frame_bg.width / 2),10,frame_bg.width,70),frame_bg);
				
				// Shows the current player's frame as a 1-based number.
				if(p1turn)
				GUI.Label(new Rect(0,10,native_width,70), "FRAME : " + (wari1 + 1).ToString(),ls);
				
				else
				GUI.Label(new Rect(0,10,native_width,70), "FRAME : " + (wari2 + 1).ToString(),ls);
				
				if(spare_show)
				{
					// Grows the banner from zero to full size over two seconds. Lerp clamps
					// banner_progress at 1, so width reaches the texture width exactly and the equality
					// check ends it, then the game pauses on the scoreboard.
					banner_progress += Time.deltaTime / 2;
					
					banner_width = Mathf.Lerp(0,spare.width,banner_progress);
					banner_height = Mathf.Lerp(0,spare.height,banner_progress);
					
					GUI.DrawTexture(new Rect((native_width / 2) - (banner_width / 2),(native_height / 2) - (banner_height / 2),banner_width,banner_height),spare);
					
					if(banner_width == spare.width)
					{
						spare_show = false;
						banner_progress = 0;
						Time.timeScale = 0;
						show_score = true;
					}
				}
				
				else if(strike_show)
				{
					// Same growth as the spare banner, for a strike.
					banner_progress += Time.deltaTime / 2;
					
					banner_width = Mathf.Lerp(0,strike.width,banner_progress);
					banner_height = Mathf.Lerp(0,strike.height,banner_progress);
					
					GUI.DrawTexture(new Rect((native_width / 2) - (banner_width / 2),(native_height / 2) - (banner_height / 2),banner_width,banner_height),strike);
					
					if(banner_width == strike.width)
					{
						strike_show = false;
						banner_progress = 0;
						Time.timeScale = 0;
						show_score = true;
					}
				}
				
				else if(pin_show)
				{
					banner_progress += Time.deltaTime / 2;
					
					// Picks the pin-count image by pins knocked; pin_show is set only when
					// remaining is not 0, so the index stays 0 to 9, and remaining 3 shows pc[7].
					banner_width = Mathf.Lerp(0,pc[10 - remaining].width,banner_progress);
					banner_height = Mathf.Lerp(0,pc[10 - remaining].height,banner_progress);
					
					GUI.DrawTexture(new Rect((native_width / 2) - (banner_width / 2),(native_height / 2) - (banner_height / 2),banner_width,banner_height),pc[10 - remaining]);
					
					if(banner_width == pc[10 - remaining].width)
					{
						pin_show = false;
						banner_progress = 0;
						Time.timeScale = 0;
						show_score = true;
					}
				}
			}
		}
	}
}
