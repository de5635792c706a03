/*
 * Drives the player's throw. Each frame it enables mouse look until the HUD reports game over,
 * charges a power value from 0 to 1 while the fire button is held, and on release spawns the ball
 * prefab and reports the throw to the score. It also tracks which hoop the camera faces and how
 * far away it is, and toggles slow motion with T. Sounds go through AudioSources added to the main
 * camera in Start, and PlaySound maps each clip id to its own channel. The integer a is shared by
 * the music, bell and bounce logic, so each of those sounds fires once per change of a.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



public class Shoot : MonoBehaviour {

	public GameObject hud;
	public HUD hudScript;
	private MouseLook playerLookY;
	public GameObject ballGo;
	public GameObject handsG;
	public GameObject hands;
	//sound
	IList<AudioSource> _channels;
	/// <summary>
	/// Number of AudioSources created in Start. PlaySound indexes channels 0 to 5, so this must be
	/// at least six.
	/// </summary>
	public int channelCount;
	public AudioClip[] clips;
	
	/// <summary>
	/// These ids also index the clips array, so clips must have an entry at every id that is
	/// played.
	/// </summary>
	public static int ID_Bounce = 0;
	public static int ID_BackgroundMusic = 1;
	public static int ID_Yeah = 2;
	public static int ID_Last5secToStart = 3;
	public static int ID_Bell = 4;
	public static int ID_Cheer = 5;
	public static int ID_Last10sec = 6;

	//shoot
	public float power;
	public float distanceHoop1;
	public float distanceHoop2;
	public int a;
	public int decisionFestejo;
	public int counterAgarralaBola;
	public bool low;
	public bool low2;
	public bool medium;
	public bool medium2;
	public bool high;
	public bool high2;
	public bool inHand;
	private bool changeTime;
	public Transform Hoop1;
	public Transform Hoop2;
	public bool lookingHoop1;
	public bool lookingHoop2;
	public bool soundCount;

	// Use this for initialization
	void Start () {

		hud = GameObject.FindWithTag("Hud");
		hudScript = hud.GetComponent<HUD>();
		playerLookY = gameObject.GetComponent<MouseLook>();
		//aros
		Hoop1 = GameObject.FindWithTag("Aro1").transform;
		Hoop2 = GameObject.FindWithTag("Aro2").transform;

		hands.GetComponent<Animation>().Play ("HandIddle");
		power = 0;
		a = 0;
		//Sound a Mano
		_channels = new List<AudioSource>();

		for (int i = 0; i < channelCount; i++)
		{
			_channels.Add(Camera.main.gameObject.AddComponent<AudioSource>());
		}
	}
	//**************************************
	
	// Update is called once per frame
	void Update () {
		//SONIDO
		if (!hudScript.showTimerToStart && a == 0) {
			// a moves from 0 to 1 once the countdown ends, so the looping music starts only once.
			PlaySound(ID_BackgroundMusic, 0.2f);
			a=1;
		}

		if (hudScript.gameOver!=true){
			playerLookY.enabled = true;
			
		}

		else{ 
			playerLookY.enabled = false;

			// On game over the bell plays while a is 1, and a then moves past 1, so the bell rings
			// only once.
			if(a==1){
				PlaySound(ID_Bell,1);
				a++;
			}
		}
		//mano
		if (!inHand) {
			handsG.SetActiveRecursively(false);
		}
		if (inHand) {
			soundCount = true;
			if(soundCount){
				// a is 1 at game start and after each throw. When the ball is held, the looping
				// bounce starts once and a moves to 2.
				if(a==1){
					PlaySound(ID_Bounce,1);
					a=2;}}
			else{
				soundCount = false;
				StopSound(ID_Bounce);}
			handsG.SetActiveRecursively(true);
			
			hands.GetComponent<Animation>().CrossFade("HandIddle");
			
			
			//velocidad de la bola
			
			if(ControlFreak2.CF2Input.GetMouseButton(0)){
				soundCount = false;
				StopSound(ID_Bounce);
				
				hands.GetComponent<Animation>().Play ("Pre2");
				// Power grows by scaled frame time, so it takes about one second of game time to
				// reach the clamp at 1. With slow motion at 0.3, that is about 3.3 real seconds.
				// Each band clears the previous flag: for example, after 0.3 s of holding, medium
				// is true and low and low2 are false.
				power += Time.deltaTime;
				if (0 < power && power < 0.12f) {
					low = true;
				}
				if (0.12f <= power && power < 0.25f) {
					low = false;
					low2 = true;
				}
				if (0.25f <= power && power < 0.5f) {
					low2 = false;
					medium = true;
				}	
				if (0.5f <= power && power < 0.75f) {
					medium = false;
					medium2 = true;
				}	
				if (0.75 <= power && power < 0.9f) {
					medium2 = false;
					high = true;
				}	
				if (0.9f <= power ) {
					high = false;
					high2 = true;
				}
				if (power >= 1f) {
					power = 1f;
				}
				
			}
			else{hands.GetComponent<Animation>().Play ("HandIddle");}
			
			// Power is zero only before charging starts or after a throw, and that is when all six
			// strength flags are cleared.
			if (power == 0) {
				low = false;
				medium = false;
				high = false;
				low2 = false;
				medium2 = false;
				high2 = false;
			}
			
			if(ControlFreak2.CF2Input.GetMouseButtonUp(0)){
				
				// The ball spawns two units ahead of the camera along the player's forward, with
				// the player's rotation. The hand then empties, power resets, one ball is counted
				// on the score, and a returns to 1 for the next bounce sound.
				Instantiate (ballGo, Camera.main.transform.position + transform.forward*2, transform.rotation);
				
				
				inHand = false;
				power = 0;
				hudScript.scoreScript.CounterBalls(1);
				soundCount = false;
				counterAgarralaBola++;
				a=1;
			}		
		}
		//increase time
		if (ControlFreak2.CF2Input.GetKeyDown(KeyCode.T)){
			// Time.timeScale is global, so this toggle slows or restores every time-based script,
			// not just this one.
			changeTime = !changeTime;
			if (changeTime) {
				Time.timeScale = 0.3f;
			}
			else {
				Time.timeScale = 1;
			}
		}
		
		//Distances
		if (Vector3.Dot(Hoop1.transform.position, Camera.main.transform.forward)>2)
		{
			// The test takes the dot product of the hoop's world position, not its offset from the
			// player, with the camera's forward direction.
			lookingHoop2 = false;
			lookingHoop1 = true;
			
			if(lookingHoop1){
				distanceHoop1 = Vector3.Distance(Hoop1.transform.position, transform.position)/2.35f;
			}
		}
		
		// If both tests pass in the same frame, this check runs second, so lookingHoop2 ends up
		// true.
		if (Vector3.Dot(Hoop2.transform.position, Camera.main.transform.forward)>2)
		{
			lookingHoop2 = true;
			lookingHoop1 = false;
			
			if(lookingHoop2){
				distanceHoop2 = Vector3.Distance(Hoop2.transform.position, transform.position)/2.35f;
			}
		}				
	}
	
	//Funciones
	public void PlaySound(int id, float volumen){
		// During the countdown only the countdown clip plays on channel 0. After it, the background
		// music takes channel 0 and loops. The other ids play at any time.
		if(hudScript.showTimerToStart){
			if(id==ID_Last5secToStart){
				_channels[0].clip = clips[id];
				_channels[0].Play();
				_channels[0].volume = volumen;
			}
		}
		else{
			if(id==ID_BackgroundMusic){
				_channels[0].clip = clips[id];
				_channels[0].Play();
				_channels[0].loop= true;
				_channels[0].volume = volumen;
			}
		}
		// Bounce loops on channel 1 until StopSound stops that channel.
		if(id==ID_Bounce){
			_channels[1].clip = clips[id];
			_channels[1].Play();
			_channels[1].loop = true;
			_channels[1].volume = volumen;
		}
		if(id==ID_Yeah){
			_channels[2].clip = clips[id];
			_channels[2].Play();
			_channels[2].volume = volumen;
		}
		if(id==ID_Last10sec){
			_channels[5].clip = clips[id];
			_channels[5].Play();
			_channels[5].volume = volumen;
		}
		if(id==ID_Bell){
			_channels[3].clip = clips[id];
			_channels[3].Play();
			_channels[3].volume = volumen;
		}
		if(id==ID_Cheer){
			// Random.Range with int arguments excludes the upper bound and returns 0 to 3. The
			// cheer plays only on 2 or 3, which is half the time.
			decisionFestejo = Random.Range(0,4);
			if(decisionFestejo>=2){
				_channels[4].clip = clips[id];
				_channels[4].Play();
				_channels[4].volume = volumen;
			}
			else{}
		}
	}
	
	/// <summary>
	/// The id is ignored: channel 1, the bounce channel, is stopped for any id.
	/// </summary>
	public void StopSound(int id){
		_channels[1].Stop();

	}
	
}
