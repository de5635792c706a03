/*
 * Scores a basket using two triggers of this class. The trigger with intTrigger 0 records that a
 * layer-8 object passed through it. The trigger with intTrigger 1 counts a basket only when that
 * record is set. On a score it plays the net sound, counts a made ball, adds 2 or 3 points
 * according to the Limitation flags, and spawns particles.
 */
using UnityEngine;

public class TriggerScore : MonoBehaviour {
	
	//INT: 0:por fuera; 1:por dentro!
	public int intTrigger;
	public GameObject scoreboard;
	public Score scoreScript;
	public bool into;
	public GameObject entraGo;
	public TriggerScore triggerEntra;
	
	public GameObject limit;
	public Limitation limitScript;
	
	public AudioClip netAudio;
	public GameObject hud;
	public HUD hudScript;
	public GameObject BasketParticles;
	
	// Use this for initialization
	void Start () {
		// Only the scoring trigger looks up references, because the marker trigger uses none of
		// them.
		if(intTrigger==1){
			
			hudScript = hud.GetComponent<HUD>();
			scoreScript = scoreboard.GetComponent<Score>();
			triggerEntra = entraGo.GetComponent<TriggerScore>();
			limitScript = limit.GetComponent<Limitation>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter (Collider c)
	{
		if(intTrigger==0)
		{
			if (c.gameObject.layer==8)
			{
				into = true;
			}
		}	
		
		if(intTrigger==1)
		{
			if(c.gameObject.layer==8)
			{
				
				// The marker's flag must already be set, so the ball has to pass the marker
				// trigger before this one.
				if(triggerEntra.into)
				{
					//audio puntuar
					GetComponent<AudioSource>().clip = netAudio;
					GetComponent<AudioSource>().Play();
					scoreScript.PlusBalls(1);
					
					if(limitScript.doble)
					{
						// into is reset when points are added, so the ball must cross the marker
						// trigger again before the next basket counts.
						triggerEntra.into= false;				
						hudScript.FeedbackDoble();
						scoreScript.PlusScore(2);
					}
					
					if(limitScript.triple)
					{
						triggerEntra.into= false;
						
						hudScript.FeedbackTriple();
						scoreScript.PlusScore(3);
					}
					
					//efectos partticulas
					Instantiate(BasketParticles, transform.position, Quaternion.identity);
				}
			}
		}
	}
}
