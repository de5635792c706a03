using UnityEngine;

/// <summary>
/// On every ball: the player who touches it with an empty hand takes it.
/// </summary>
public class PickUpBall : MonoBehaviour {

	void OnTriggerEnter (Collider c)
	{
		if(c.gameObject.tag == "Player")
		{
			Shoot lanzaBolaScript = Camera.main.GetComponent<Shoot>();

			if(lanzaBolaScript.inHand == false)
			{
				lanzaBolaScript.inHand = true;
				Destroy(gameObject);
			}
		}
	}
}
