/*
 * Runs the in-round HUD once GameStarted is set. Update first counts down a five-second start with
 * the player frozen, then runs a 90-second clock as a 30-second phase and a 60-second phase, plus
 * a 90-second bonus timer, and turns Shoot and Score values into strings. OnGUI turns that state
 * into canvas text, the aim mark, combo popups and, after gameOver, the final scoreboard. The ints
 * i, a, b and l are latches, so setup and each sound fire once. Pause, Resume and Menu are button
 * handlers that also show ads through AdCalls.instance.
 */
using UnityEngine;
using UnityEngine.UI;
using ControlFreak2;
using UnityEngine.SceneManagement;

public class HUD : MonoBehaviour
{
	public GameObject player;
	public Shoot lanzaBolaScript;
	public CharacterMotor playerMotor;
	public GameObject scoreboard;
	public Score scoreScript;
	public MouseLook playerLookX;
	private Options opcionesScript;
	public Rect BarpowerOff;
	public Rect BarpowerOff2;
	public Texture2D BarOff2;
	public Texture2D BarOn2;
	public Texture2D puntuacionMenu;
	public Texture2D Mira;
	public Texture2D spec;
	public Texture2D tantos;
	public Texture2D x2;
	public Texture2D x3;
	public Texture2D botonVolveraIntentar;
	public Texture2D escudo;
	public Texture2D tablero;
	public GUISkin puntajeGUI;
	public GUISkin fontLed;
	public GUISkin BigLed;
	public GUISkin normalButton;
	public GUISkin verde;
	public GUISkin rojo;
	public bool GameStarted;
	public bool tripleFeed;
	public bool dobleFeed;
	public bool showTimerToStart;
	public bool gameOver;
	private float timerFeed;
	/// <summary>
	/// Divisor for the power bar; it is set to 1 on the first started frame, so the bar shows
	/// Shoot.power unscaled.
	/// </summary>
	private int maxTime;
	private float initialHeigh;
	private float power;
	private string scoreStr;
	private int i;
	public int a;
	public int b;
	private int l;
	/// <summary>
	/// 0 during the first 30-second phase and 1 during the 60-second phase; it selects the "01:" or
	/// "00:" prefix of the clock text.
	/// </summary>
	private int pasaje30a60;
	public int pasodex2ax3;
	public float waitToShow;
	public float timerCombo;
	private float xShake;
	private float yShake;
	public float timerAgarraPelota;
	/// <summary>
	/// Starts at 6 and counts while above 1, so the floored display runs 5, 4, 3, 2, 1.
	/// </summary>
	private float fiveSecLeft = 6.0f;
	private int fiveSecLeftInt;
	private string fiveSecLeftStrg;
	private int disHoop;
	private string disHoopStrg;
	private string x2Counter;
	private string x3Counter;
	private string finalScore;
	public float timerGame;
	private string timerStrg;
	private int timerInt;
	/// <summary>
	/// Counts down from 90 together with the game clock; its floored remainder becomes the time
	/// bonus.
	/// </summary>
	public float timerParaBonificacion;
	private int timerParaBonificacionInt;
	private string timerParaBonificacionStrg;

	//this is for the new ui
	public GameObject Canvass;
	public GameObject Scoreboard;
	public GameObject Startin;
	public GameObject PauseDialogue;
	public GameObject TimeOver;

	public Text gameplayScore;
	public Text timertxt;
	public Text scoretxt;
	public Text Combox2;
	public Text Combox3;
	public Text timebonus;
	public Text fscore;
	public Text Distance;
	public Text StartsIn;
	public Slider powerBar;

	public GameObject[] Squad;

	[HideInInspector]
	public int SquadNo;


	void Start()
	{
		i = 0;
		waitToShow = 0.0f;
		a = 0;
		b = 0;
		l = 0;
		Physics.gravity = new Vector3(0, -30.0f, 0);
	

	}
	
	void Update()
	{
		// These components are fetched again every frame rather than cached in Start.
		lanzaBolaScript = Camera.main.GetComponent<Shoot>();
		opcionesScript = Camera.main.GetComponent<Options>();

		
		if(GameStarted)
		{
			player = GameObject.FindWithTag("Player");
			playerMotor = player.GetComponent<CharacterMotor>();
			playerLookX = player.GetComponent<MouseLook>();


			// One-time round setup, latched by i.
			if(i < 1) 
			{
					timerParaBonificacion = 90;
					timerGame = 30;
					maxTime = 1;
					scoreScript = scoreboard.GetComponent<Score>();
					i++;
			}
			
			// Example: with 5.3 left, "5" is shown and CharacterMotor stays disabled until the
			// value drops to 1 or below.
			if(fiveSecLeft > 1.0f)
			{
					showTimerToStart = true;
					playerMotor.enabled = false;
					fiveSecLeft = fiveSecLeft - Time.deltaTime;
					fiveSecLeftInt = Mathf.FloorToInt(fiveSecLeft);
					fiveSecLeftStrg = fiveSecLeftInt.ToString();
			}
			
			else 
			{
					showTimerToStart = false;
					Startin.SetActive(false);
					playerMotor.enabled = true;
					playerLookX.enabled = true;
					
					
					if(gameOver == false) 
					{
							timerParaBonificacion -= Time.deltaTime;

							// When phase one reaches 1 the clock jumps to 61, so the second phase
							// first shows 60; game over comes once phase two falls below 1.
							if(timerGame > 1.0f )
							{
									timerGame -= Time.deltaTime;
							}
							
							else 
							{
									if(pasaje30a60 == 0)
									{
												timerGame = 61;
												pasaje30a60++;
									}
									
									if(pasaje30a60 == 1 && timerGame < 1.0f)
									{
												gameOver = true;
									}
							}
					}

					else 
					{
							lanzaBolaScript.StopSound(Shoot.ID_Bounce);
							playerMotor.enabled = false;
							playerLookX.enabled = false;
							lanzaBolaScript.inHand = false;
					}
			}
			

			timerInt = Mathf.FloorToInt(timerGame);
			timerStrg = timerInt.ToString();

			power = lanzaBolaScript.power;
			
			scoreStr = scoreScript.score.ToString();

			// Both feedback flags share timerFeed, and each one clears itself after more than 3
			// seconds.
			if(tripleFeed == true ) 
			{
					timerFeed = timerFeed + Time.deltaTime;
					
					if(timerFeed > 3.0f)
					{
							tripleFeed = false;
							timerFeed = 0.0f;
					}
			}
			
			if(dobleFeed == true )
			{
					timerFeed = timerFeed + Time.deltaTime;
					
					if(timerFeed > 3.0f)
					{
							dobleFeed = false;
							timerFeed = 0.0f;
					}
			}

			// The distance to whichever hoop is being looked at is floored to whole units for the
			// Distance text.
			if(lanzaBolaScript.lookingHoop1 == true)
			{
					disHoop = Mathf.FloorToInt(lanzaBolaScript.distanceHoop1);
					disHoopStrg = disHoop.ToString();
			}
			
			if(lanzaBolaScript.lookingHoop2 == true)
			{
					disHoop = Mathf.FloorToInt(lanzaBolaScript.distanceHoop2);
					disHoopStrg = disHoop.ToString();
			}

			// Plays the last-ten-seconds sound once, latched by l, when about 11 seconds of the 90
			// remain.
			if(timerParaBonificacion <= 11 && l == 0)
			{
					lanzaBolaScript.PlaySound(Shoot.ID_Last10sec, 1.0f);
					l++;
			}

		}
		
	}
	
	/// <summary>
	/// SquadNo is set from outside and must be a valid index into Squad.
	/// </summary>
	public void SquadShow()
	{
			Squad[SquadNo].SetActive(true);
	}
	
	void OnGUI()
	{


			if(GameStarted == true) 
			{
					Canvass.SetActive(true);
					if(showTimerToStart)
					{
							Startin.SetActive(true);
							StartsIn.text = "Starts in : " +fiveSecLeftStrg;

							// b makes the countdown sound play only once per round.
							if(b == 0) 
							{
									lanzaBolaScript.PlaySound(Shoot.ID_Last5secToStart, 1.0f);
									b = 1;
							}
					}
			
			
					if(gameOver == false) 
					{
							if(opcionesScript.inOpciones == false)
							{
									if(lanzaBolaScript.inHand)
									{
										GUI.DrawTexture(new Rect(Screen.width/2, Screen.height/2, 12,12), Mira);

										timerAgarraPelota = 0.0f;
									}
									
									else 
									{
										GUI.DrawTexture(new Rect(Screen.width/2, Screen.height/2, 12,12), Mira);
										
										if(showTimerToStart == false)
										{
												// The prompt is drawn at a randomly jittered
												// position while counterAgarralaBola is 3 or less.
												// Holding a ball resets timerAgarraPelota.
												if(lanzaBolaScript.counterAgarralaBola <= 3)
												{	
														xShake = Random.Range((Screen.width/2)-300, ((Screen.width/2)-305));
														yShake = Random.Range((Screen.height/2)+30, ((Screen.height/2)+35));
														GUI.Label(new Rect(xShake, yShake, 500,100), "Pick Up a Ball", puntajeGUI.label);
												}

												timerAgarraPelota = timerAgarraPelota + Time.deltaTime;

												// After 5 seconds without a ball, the counter is
												// pinned at 3, which keeps the prompt showing.
												if(timerAgarraPelota >= 5.0f) 
												{
														lanzaBolaScript.counterAgarralaBola = 3;
												}
										}
									}
							}
					}
			
					// Score.counterx3 reaches 2 on the second straight basket, when the x2 combo
					// is awarded. The x2 popup shows for 2 seconds, then pasodex2ax3 becomes 1 so
					// the x3 popup can follow.
					if(scoreScript.counterx3 == 2)
					{
							if(timerCombo < 2.0f && pasodex2ax3 == 0) 
							{
									if(a == 0) 
									{
											lanzaBolaScript.PlaySound(Shoot.ID_Yeah, 1.0f);
											a++;
									}

									timerCombo = timerCombo + Time.deltaTime;

									GUI.DrawTexture(new Rect((Screen.width/2)-70,125,151,119), x2);
							}
							
							else 
							{
									timerCombo = 0.0f;
									pasodex2ax3 = 1;
									a = 0;
							}
					}
			
					// The third straight basket resets counterx3 to 0 while pasodex2ax3 is 1. That
					// shows x3 for 2 seconds, after which the stage returns to 0.
					if(scoreScript.counterx3 == 0)
					{
							if(timerCombo < 2.0f && pasodex2ax3 == 1) 
							{
									timerCombo = timerCombo + Time.deltaTime;

									GUI.DrawTexture(new Rect((Screen.width/2)-70,125,151,119), x3);
									
									if(a == 0)
									{
											lanzaBolaScript.PlaySound(Shoot.ID_Yeah, 1.0f);
											a++;
									}
							}

							else 
							{
								timerCombo = 0.0f;
								pasodex2ax3 = 0;
								a = 0;
							}
					}
			
			
					if(opcionesScript.inOpciones == false)
					{
							// Pads the score to three digits: 7 becomes "007", 42 becomes "042"
							// and 150 stays "150".
							if(scoreScript.score < 10 )
							{
								gameplayScore.text = "00"+scoreStr;
							}
							
							else if(scoreScript.score < 100)
							{	
								gameplayScore.text = "0"+scoreStr;
							}

							else
							{
								gameplayScore.text = scoreStr;
							}
						
							// The first phase shows the minute of the later 60-second phase, so 29
							// left in phase one reads "01:29", meaning 89 of 90 seconds remain.
							// Phase two reads "00:45", for example.
							if(timerGame > 10)
							{
									if(pasaje30a60 <= 0) 
									{
										timertxt.text = "01:"+ timerStrg;
									}
									else 
									{
										timertxt.text = "00:"+ timerStrg;
									}
							}
							
							if(timerGame < 10)
							{
									if(pasaje30a60 <= 0) 
									{
										timertxt.text = "01:0"+ timerStrg;
									}
									else 
									{
										timertxt.text = "00:0"+ timerStrg;
									}
							}
						
							if(lanzaBolaScript.lookingHoop1 == true)
							{
								Distance.text = disHoopStrg;
							}
						
						
							if(lanzaBolaScript.lookingHoop2 == true)
							{
								Distance.text = disHoopStrg;
							}

							powerBar.value = power/maxTime;
					}
						
					if(gameOver) 
					{
							// TimeOver is shown alone for 4 seconds, and then the scoreboard
							// replaces it.
							waitToShow = waitToShow + Time.deltaTime;

							TimeOver.SetActive(true);

							if(waitToShow > 4.0f) 
							{	
											timerParaBonificacionInt = Mathf.FloorToInt(timerParaBonificacion);
											timerParaBonificacionStrg = timerParaBonificacionInt.ToString();
											x2Counter = scoreScript.x2.ToString();
											x3Counter = scoreScript.x3.ToString();
											
											// Example with score 20, x2 = 3, x3 = 1 and 12.7 bonus
											// seconds left: 6 + 3 + 12 + 20 = 41. A score of 5 or
											// less gets no time bonus.
											if(scoreScript.score > 5)
											{
													finalScore = (2* scoreScript.x2 + 3* scoreScript.x3 + timerParaBonificacionInt + scoreScript.score).ToString();
											}

											else 
											{
													finalScore = (2* scoreScript.x2 + 3* scoreScript.x3 + scoreScript.score).ToString();
											}
										
											// The cursor is freed for the scoreboard buttons.
											// Options stops relocking it once gameOver is set.
											CFCursor.visible = true;
											CFScreen.lockCursor = false;
										
											Scoreboard.SetActive(true);
											TimeOver.SetActive(false);
											Combox2.text = x2Counter+ "   (" +2* scoreScript.x2 +")";
											Combox3.text = x3Counter+ "   (" +3* scoreScript.x3 +")";
										
											if(scoreScript.score>5)
											{
												timebonus.text = timerParaBonificacionStrg;
											}

											scoretxt.text = scoreStr;
											fscore.text = finalScore + " Pts";

									}
					}
			}

	}
	
	public void FeedbackTriple()
	{
			tripleFeed = true;
	}
	
	public void FeedbackDoble()
	{
			dobleFeed = true;
	}

	public void Pause()
	{
			// Shows an ad, opens the dialog and stops the game clock through timeScale; Resume
			// restores it.
			AdCalls.instance.UnityInterstitial ();
			PauseDialogue.SetActive(true);
			Time.timeScale = 0;
	}

	public void Resume()
	{
			Time.timeScale = 1;
			PauseDialogue.SetActive(false);
	}

	public void Menu()
	{
			AdCalls.instance.CallAdmob ();
			// Shows the AdMob interstitial, then loads scene index 0.
			Application.LoadLevel(0);
	}
}
