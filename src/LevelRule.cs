/*
 * Serializable data record holding a source path category and type, a rule kind, a target category
 * and type, and three floats.
 */
using UnityEngine;

[System.Serializable]
public class LevelRule {

	public EPathCategory m_cat;
	public PathType m_pathType;
	public ELevelRulesType m_ruleType;

	public EPathCategory m_targetCat;
	public PathType m_targetPathType;

	public float m_firstFloat;
	public float m_secondFloat;
	public float m_thirdFloat;
	
}
