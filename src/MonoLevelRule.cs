/*
 * Holds a serialized list of LevelRule entries; its Start and Update are empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonoLevelRule : MonoBehaviour
{
    public List<LevelRule> m_rules = new List<LevelRule>();

	void Start () {
	
	}
	
	void Update () {
	
	}
}
