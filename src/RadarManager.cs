/*
 * Converts the player-to-Ursa offset into the marker's local position, bounded to ±60 on x and ±95
 * on y. setScaleFactor supplies the divisors, and SetDirection sets the tilt and which side x
 * falls on.
 */
using UnityEngine;

public class RadarManager : MonoSingleton<RadarManager> {

	float xFactorForRendering ;
	float yFactorForRendering ;
	bool isDirectionLeft = false;
	Vector3 postionVector = Vector3.zero;
	Vector3 scaleFactor = Vector3.zero;
	// Use this for initialization
	void Start () 
	{
		xFactorForRendering = 60.0f;
		yFactorForRendering = 95.0f;
	}
	
	public void setScaleFactor(Vector3 scale)
	{
		// The horizontal axis with the larger magnitude maps to the radar's y and the smaller to
		// x; the distance method uses the same rule.
		if(Mathf.Abs(scale.x) > Mathf.Abs(scale.z))
		{
			scaleFactor.y = scale.x;
			scaleFactor.x = scale.z;
		}
		else
		{
			scaleFactor.x = scale.x;
			scaleFactor.y = scale.z;
		}
		postionVector = Vector3.zero;
		gameObject.transform.localPosition = Vector3.zero;
	}
	
	public void SetDirection(bool dir)
	{
		isDirectionLeft = dir;
		if(isDirectionLeft)
		{
			gameObject.transform.localRotation = Quaternion.Euler(310,0,0);
		}
		else
		{
			gameObject.transform.localRotation = Quaternion.Euler(310,0,-90);
		}
	}
	
	public void DistanceBetweenPlayerAndUrsa(Vector3 distance)
	{
		Vector3 tempVec = Vector3.zero;
		if(Mathf.Abs(distance.x) > Mathf.Abs(distance.z))
		{
			tempVec.y = distance.x;
			tempVec.x = distance.z;
		}
		else
		{
			tempVec.x = distance.x;
			tempVec.y = distance.z;
		}
		
		// Example: scaleFactor (10, 200) and distance (3, 0, 100) give tempVec (3, 100), so x =
		// 60*3/10 = 18 and y = 95*100/200 = 47.5.
		postionVector.x = (xFactorForRendering*tempVec.x)/scaleFactor.x;
		postionVector.y = (yFactorForRendering*tempVec.y)/scaleFactor.y;
		
		// x is capped by magnitude only, because its sign is chosen below from the direction.
		if(Mathf.Abs(postionVector.x) > xFactorForRendering)
		{
			postionVector.x = xFactorForRendering;
		}
		
		if(Mathf.Abs(postionVector.y) > yFactorForRendering)
		{
			if(postionVector.y < 0)
			{
				postionVector.y = -yFactorForRendering;
			}
			else
			{
				postionVector.y = yFactorForRendering;
			}
		}
		
		// Left forces x negative, so the example's 18 becomes -18.
		if(isDirectionLeft)
		{
			postionVector.x = (Mathf.Abs(postionVector.x))*-1.0f;
		}
		else
		{
			postionVector.x = Mathf.Abs(postionVector.x);
		}
		gameObject.transform.localPosition = postionVector;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
