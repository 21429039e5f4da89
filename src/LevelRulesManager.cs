/*
 * Applies per-difficulty level-generation rules and a distance-based speed ramp. SetDifficulty
 * reads the LevelRule list of a MonoLevelRule component and sorts it into a must-have category
 * map, special-category rules, a split-path map and one speed rule. UpdateDistance advances the
 * counters and the speed ramp, which pushes its multiplier to PlayerSpeed; ProcessRules and
 * CheckRuleForSplitPath then pick the next path piece. Clear must run before another difficulty is
 * loaded, because SetDifficulty adds to the maps and the special list without emptying them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LevelRulesManager
{
    private static LevelRulesManager sInstance = null;

    /// <summary>
    /// The instance is created lazily on first access and shared after that, although the public
    /// constructor still allows separate instances.
    /// </summary>
    public static LevelRulesManager Instance
    {
        get
        {
            if (sInstance == null) {
                sInstance = new LevelRulesManager();
            }
            return sInstance;
        }
    }

    public LevelRulesManager()
    { }

    private float m_distanceBeforeSpecialCategory = 0;

    // SPEED RULES
    private float m_distanceForSpeedRule = 0;
    
    /// <summary>
    /// While this is true, UpdateDistance adds nothing, so neither the special-category chance nor
    /// the speed ramp advances.
    /// </summary>
    public bool DropZoneActive = false;

    private UnityEngine.GameObject m_currentDifficulty;

    // RULES
    List<LevelRule> ListRules1 = new List<LevelRule>();
    List<LevelRule> ListRules2 = new List<LevelRule>();
    List<LevelRule> ListRules3 = new List<LevelRule>();

    LevelRule speedRule = new LevelRule();

    Dictionary<EPathCategory, EPathCategory> rule_MustHave = new Dictionary<EPathCategory, EPathCategory>();
    List<LevelRule> rule_specialCatAfter = new List<LevelRule>();

    float m_currentSpeedMultiplier = 1f;


    Dictionary<PathType, PathType> rule_splitPathMustHave = new Dictionary<PathType, PathType>();   

    public void SetDifficulty(UnityEngine.GameObject current)
    {
        // get script from object
        m_currentDifficulty = current;

        // On a null object or a missing component, the method returns before clearing anything, so
        // the rules loaded earlier stay in effect.
        if (m_currentDifficulty == null) {
            Debug.LogError("No rule selected!");
            return;
        }

        MonoLevelRule rule = m_currentDifficulty.GetComponent<MonoLevelRule>();

        if (rule == null) {
            Debug.LogError("Object has no rule script");
            return;
        }

        // clear stuff
        ListRules1.Clear();
        ListRules2.Clear();
        ListRules3.Clear();
        speedRule = new LevelRule();

        m_distanceBeforeSpecialCategory = 0;
        m_distanceForSpeedRule = 0;
        m_currentSpeedMultiplier = 1f;         // let 1 as a starting point. Growing up each speed rule

        // get rules
        foreach (LevelRule l in rule.m_rules) {
            switch (l.m_ruleType) {
                case ELevelRulesType.MustHaveAfter:
                    ListRules1.Add(l);
                    break;
                case ELevelRulesType.SpecialCatAfter:
                    ListRules2.Add(l);
                    break;
                case ELevelRulesType.SplitPathMustHaveAfter:
                    ListRules3.Add(l);
                    break;
                case ELevelRulesType.SpeedRule:
                    speedRule = l;
                    break;
            }
        }

        // Dictionary.Add throws on a repeated key, so two rules with the same source category or
        // path type make this loading fail.
        foreach (LevelRule l in ListRules1) {
            // check must have rule
            rule_MustHave.Add(l.m_cat,l.m_targetCat);            
        }

        foreach (LevelRule l in ListRules2) {
            // check special cat after rule
            rule_specialCatAfter.Add(l);            
        }

        foreach (LevelRule l in ListRules3) {
            // check split path must have rule
            rule_splitPathMustHave.Add(l.m_pathType,l.m_targetPathType);
        }
    }

    public void UpdateDistance(float deltaDistance)
    {
        if (!DropZoneActive) {
            m_distanceBeforeSpecialCategory += deltaDistance;
            UpdateSpeedRule(deltaDistance);
        }
    }

    // Speed Rule
    public void UpdateSpeedRule(float deltaDistance)
    {
        // A zero growth factor turns the speed rule off.
        if (speedRule.m_firstFloat == 0) {
            return;
        }

        m_distanceForSpeedRule += deltaDistance;

        // The multiplier is scaled by m_firstFloat and capped at m_thirdFloat, and the reset drops
        // any overshoot. For example, with factor 1.05, interval 100 and cap 1.1, the multiplier
        // is 1.05 after 100 distance, then 1.1025 clipped to 1.1 after 200.
        if (m_distanceForSpeedRule >= speedRule.m_secondFloat) {
            m_currentSpeedMultiplier *= speedRule.m_firstFloat;
            m_distanceForSpeedRule = 0;

            // check cap
            if(m_currentSpeedMultiplier > speedRule.m_thirdFloat) {
                m_currentSpeedMultiplier = speedRule.m_thirdFloat;
            }

            // update speed
            MonoSingleton<PlayerSpeed>.Instance.UpdateMaxSpeeds(m_currentSpeedMultiplier);
        }
    }

    public void UpdateSpeedOnRevive()
    {
        // Each revive trims the multiplier by 2 percent, but never below speedRule.m_firstFloat;
        // PlayerSpeed is not updated here.
        m_currentSpeedMultiplier *= 0.98f;
        if(m_currentSpeedMultiplier < speedRule.m_firstFloat) {
            m_currentSpeedMultiplier = speedRule.m_firstFloat;
        }
    }


    /// <summary>
    /// A must-have mapping for the current category wins outright; otherwise the special-category
    /// rules are tried in list order, and PathType.None means that no rule applied.
    /// </summary>
    public PathType ProcessRules(EPathCategory currentCat)
    {
        // check must have rule
        if (rule_MustHave.ContainsKey(currentCat)) {
            EPathCategory newCat = rule_MustHave[currentCat];
            return MonoSingleton<LevelGenerator>.Instance.GetRandomFromCategory(newCat);
        }

        // special cat after
        if (rule_specialCatAfter.Count > 0) {
            System.Random r = new System.Random();
            foreach (LevelRule rule in rule_specialCatAfter) {
                if (rule.m_firstFloat <= m_distanceBeforeSpecialCategory ) {
                    // roll a random chance value
                    float chance = r.Next(0, 100);

                    // Next(0, 100) gives 0 to 99, so an m_secondFloat of 25 passes on 26 of 100
                    // rolls. The first success resets the shared distance for every rule.
                    if (chance <= rule.m_secondFloat) {
                        m_distanceBeforeSpecialCategory = 0;

                        return MonoSingleton<LevelGenerator>.Instance.GetRandomFromCategory(rule.m_cat);
                    }
                }
            }
        }

        return PathType.None;
    }

    public PathType CheckRuleForSplitPath(PathType prevType)
    {
        // Without a mapping, a random EPathSplit member is picked and cast through its integer
        // value, so it becomes the PathType with the same number.
        if (rule_splitPathMustHave.ContainsKey(prevType)) {
            return rule_splitPathMustHave[prevType];
        } else {
            System.Array v = null;
            System.Random r = new System.Random();
            v = System.Enum.GetValues(typeof(EPathSplit));
            return (PathType)(int) v.GetValue(r.Next(v.Length));
        }
    }

    public void Clear()
    {        
        ListRules1.Clear();
        ListRules2.Clear();
        ListRules3.Clear();
        rule_MustHave.Clear();
        rule_specialCatAfter.Clear();
        rule_splitPathMustHave.Clear();

        m_distanceBeforeSpecialCategory = 0;
        m_distanceForSpeedRule = 0;
        m_currentSpeedMultiplier = 1f;
    }
}
