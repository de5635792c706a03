/*
 * Draws an in-game options overlay, toggled with the O key through ControlFreak2 input. Update
 * allows toggling only after the start countdown and before game over, and forces the overlay off
 * otherwise. While the overlay is open, OnGUI freezes time, pauses audio, and disables Shoot and
 * both look components. It also draws the sensitivity and sound controls. While the overlay is
 * closed, OnGUI reapplies the sound choice on each call, re-enables those components and locks the
 * cursor. HUD reads inOpciones to hide its gameplay widgets.
 */
using UnityEngine;
using ControlFreak2;

public class Options : MonoBehaviour
{
	private string sensibilidadStr;
	public GameObject hud;
	public HUD hudScript;
	public bool inOpciones;
	public GameObject player;
	private Shoot lanzaScript;
	public MouseLook mouseXSens;
	public MouseLook mouseYSens;
	public Texture2D opcionesFondo;
	public GUISkin skin;
	public GUISkin skinRed;
	public GUISkin skinArial;
	public GUISkin InvisibleBoton;
	public bool sinSonido;	
	

	void Start()
	{
		hud = GameObject.FindWithTag("Hud");
		hudScript = hud.GetComponent<HUD>();
		mouseXSens = player.GetComponent<MouseLook>();
		// Horizontal look lives on the player and vertical look on this object; they are always
		// enabled, disabled and tuned together.
		mouseYSens = gameObject.GetComponent<MouseLook>();
		inOpciones = false;
		lanzaScript = gameObject.GetComponent<Shoot>();
		Time.timeScale = 1;
		sinSonido = false;
		AudioListener.pause = false;
		AudioListener.volume = 1;
	}

	void Update()
	{
		if(hudScript.gameOver == false ) 
		{
			if(hudScript.showTimerToStart == false) 
			{
					if(CF2Input.GetKeyDown (KeyCode.O)) 
					{
						inOpciones = !inOpciones;
						// Closing restores time here. Opening relies on OnGUI setting timeScale to
						// 0.
						if(inOpciones == false) Time.timeScale = 1;
					}
			}

			else 
			{
					inOpciones = false;
			}
		}

		else 
		{
				inOpciones =false;
		}

	}

	void OnGUI()
	{

		if(hudScript.gameOver == false ) 
		{
				if(inOpciones)
				{

						sensibilidadStr = mouseXSens.sensitivityX.ToString();
					
						lanzaScript.enabled = false;
						Time.timeScale = 0;
						AudioListener.pause = true;
						mouseXSens.enabled = false;
						mouseYSens.enabled = false;
						CFCursor.visible = true;
						CFScreen.lockCursor = false;
						
				
						GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), opcionesFondo);

						// A two-digit value is drawn 5 pixels further left.
						if(mouseXSens.sensitivityX == 10)
						{
						GUI.Label(new Rect (385,307, 500,100),sensibilidadStr, skin.label);
						}

						else
						{
						GUI.Label(new Rect (390,307, 500,100),sensibilidadStr, skin.label);
						}

						if(GUI.Button(new Rect(635,222,16,16), "", skinRed.button))
						{
								mouseXSens.sensitivityX ++;
								mouseYSens.sensitivityY ++;

								// Both arrows keep the two sensitivities equal and clamp them to
								// the range 1 to 10.
								if(mouseXSens.sensitivityX >= 10)
								{
										mouseXSens.sensitivityX = 10;
										mouseYSens.sensitivityY = 10;
								}
						}


						if(GUI.Button(new Rect(580,222,16,16), "", skinArial.button))
					  {
								mouseXSens.sensitivityX --;
								mouseYSens.sensitivityY --;
							

								if(mouseXSens.sensitivityX <= 1)
								{
										mouseXSens.sensitivityX = 1;
										mouseYSens.sensitivityY = 1;
								}
					  }

						// Either sound arrow flips the same flag, so each press toggles mute.
						if(GUI.Button(new Rect(580,275,16,16), "", skinArial.button))
						{
								sinSonido = !sinSonido;
						}


						if(GUI.Button(new Rect(635,275,16,16), "", skinRed.button))
						{
								sinSonido = !sinSonido;
						}

		
			

						if(sinSonido == false) GUI.Label(new Rect (387,360, 500,100),"si", skin.label);
						else GUI.Label(new Rect (387,360, 500,100),"no", skin.label);


						if(GUI.Button(new Rect(450,330,300,50), "Back To Game(o)", InvisibleBoton.button)) 
						{
								inOpciones = !inOpciones;
								Time.timeScale = 1;
						}

				}
			
				else
				{


						// Muting works through volume 0. This branch runs on every GUI call while
						// the overlay is closed and the round is live.
						if(sinSonido == false)
						{
								AudioListener.pause = false;
								AudioListener.volume = 1;
						}

						else {
								AudioListener.volume = 0;
						}

						lanzaScript.enabled = true;
						CFCursor.visible = false;
						CFScreen.lockCursor = true;
						mouseXSens.enabled = true;
						mouseYSens.enabled = true;

				}
		}

	}
}
