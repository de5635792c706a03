// Stand-ins for the Standard Assets' MouseLook and CharacterMotor: scripts that can be switched
// off. The host turns and moves the player only while they are on.
using UnityEngine;

public class MouseLook : MonoBehaviour
{
	public float sensitivityX, sensitivityY;
}

public class CharacterMotor : MonoBehaviour { }
