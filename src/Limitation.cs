using UnityEngine;

/// <summary>
/// A trigger over the area inside one hoop's three-point line. TriggerScore reads doble and triple
/// when a basket scores. The player spawns at centre court, outside both lines.
/// </summary>
public class Limitation : MonoBehaviour {

	public bool doble;
	public bool triple = true;

	void OnTriggerEnter (Collider c)
	{
		if(c.gameObject.tag == "Player")
		{
			doble = true;
			triple = false;
		}
	}

	void OnTriggerExit (Collider c)
	{
		if(c.gameObject.tag == "Player")
		{
			doble = false;
			triple = true;
		}
	}
}
