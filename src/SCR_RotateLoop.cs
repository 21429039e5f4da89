/*
 * On Start, begins an endless linear iTween rotation about z that also runs while the time scale
 * is zero.
 */
using UnityEngine;

public class SCR_RotateLoop : MonoBehaviour
{
	
    public int speed;
    public int z_angle;

    // Use this for initialization
    void Start ()
	{
		 iTween.RotateBy(this.gameObject,
		 iTween.Hash("z", z_angle,"speed",speed,"easetype", "linear","looptype", "loop","ignoretimescale",true));
    }
}
