/*
 * Controls the menu and team selection. UI button handlers switch between the menu and team
 * panels, pause or resume all audio, and open store links, while mouse callbacks highlight this
 * object's renderer on hover. SelectTeam ends the menu phase: it destroys the menu objects and
 * main camera, hands escudo to the HUD as the squad number, and spawns the player at
 * startPosition.
 */
using UnityEngine;
using UnityEngine.UI;

public class TeamSelection : MonoBehaviour {
  
    public string MoreGames_Link;
    public string game1link;
    public string game2link;
	public int escudo;
	/// <summary>
	/// Hover counter that limits the highlight sound to once per hover. OnMouseExit resets it.
	/// </summary>
	int i = 0;
	public Texture2D escudoUnico;
	public GameObject hud;
	public HUD hudScript;
	public GameObject player;
	public Transform startPosition;
	public Material material;
    public GameObject menuEntero;
    public SoundManager soundScript;
    public GameObject contentMenu;
    public GameObject TeamPanel;
    public GameObject MenuPanel;
    public GameObject ExitPanel;
    public Image SoundBtn;
    public Sprite Sound_On;
    public Sprite Sound_off;
    /// <summary>
    /// Starts true, so the first SoundControl call pauses audio.
    /// </summary>
    private bool Sound_Check = true;
    

	// Use this for initialization
	void Start () {

        // OnMouseOver calls this SoundManager, so it must exist on the main camera before any
        // hover happens.
        soundScript = Camera.main.GetComponent<SoundManager>();
        ControlFreak2.CFCursor.visible = true;  
        hudScript = hud.GetComponent<HUD>();
      
	}
	
	void OnMouseOver(){
		//Si pasas por encima se resalta.
		if(i<1){
		GetComponent<Renderer>().material.color = Color.green;
        soundScript.PlaySound(0,0.5f);
		i++;}
		
	}
	
	void OnMouseExit(){
		// Crest values 0 to 13 return to gray on exit. Any other value returns to white.
		if (escudo>=0 && escudo<=13)
		{
			GetComponent<Renderer>().material.color = Color.gray;
		}
		else
			GetComponent<Renderer>().material.color = Color.white;
		
		i=0;

	}

    public void Play()
    {
        // Both panel switches make the ad call first and then swap which panel is active.
        AdCalls.instance.CallAdmob();
        TeamPanel.SetActive(true);
        MenuPanel.SetActive(false);
    }

    public void Back()
    {
        AdCalls.instance.CallAdmob();
        MenuPanel.SetActive(true);
        TeamPanel.SetActive(false);
    }

    public void SelectTeam()
    {


        Destroy(menuEntero.gameObject);

        Destroy(contentMenu.gameObject);

        // Destroy takes effect at the end of the frame, so the rest of this method still runs in
        // the same frame.
        Destroy(Camera.main.gameObject);

        hudScript.GameStarted = true;

        hudScript.SquadNo = escudo;

        hudScript.SquadShow();

        // The prefab is spawned with this object's rotation. The player field is then replaced
        // with whatever object is found by the Player tag.
        Instantiate(player, startPosition.position, transform.rotation);

        player = GameObject.FindWithTag("Player");
        TeamPanel.SetActive(false);
    }

    public void SoundControl()
    {
        if (Sound_Check == false)
        {
            // AudioListener.pause silences every audio source in the scene, so menu and game
            // sounds stop together.
            AudioListener.pause = false;
            Sound_Check = true;
            SoundBtn.overrideSprite = Sound_On;
        }
        else
        {
            AudioListener.pause = true;
            Sound_Check = false;
            SoundBtn.overrideSprite = Sound_off;
        }
    }

    public void MoreGames()
    {
        Application.OpenURL(MoreGames_Link);
    }

    public void Game1()
    {
        Application.OpenURL(game1link);
    }

    public void Game2()
    {
        Application.OpenURL(game2link);
    }

    public void RateUs()
    {
        // Builds the store listing address from the app's own identifier.
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }
}
