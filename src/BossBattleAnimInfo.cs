/*
 * Holds an inspector-set bullet-time window, its speed, and position offsets for a boss battle
 * animation.
 */
using UnityEngine;

public class BossBattleAnimInfo : MonoBehaviour
{
	public float StartBulletTimePercentage;
	public float EndBulletTimePercentage;
	public float BulletTimeSpeed;
	
	public Vector3 OffsetPosition = Vector3.zero;
	public Vector3 DefenderOffsetPosition = Vector3.zero;
}
