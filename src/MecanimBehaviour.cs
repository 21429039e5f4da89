/*
 * Mirrors the Animator's layer-0 state as MecanimState objects and runs per-state callbacks. Awake
 * hashes each name in mecanim_states. Each frame, Update polls the animator's current or next
 * state, and on a change it runs OnExit, switches states, binds the new state's handlers and runs
 * OnEnter. Handlers are found by reflection as methods named "<state>_OnEnter", "<state>_OnUpdate"
 * and so on. Subclasses extend the lifecycle through OnAwake, OnStart and OnUpdate, because the
 * Unity message methods here are private.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

public class MecanimBehaviour : MonoBehaviour
{
    public bool UseTransitionToChange;
    public bool UseAutomatedParamaters;
    public bool ShowDebugLogs;

    public List<string> mecanim_states = new List<string>();

    [HideInInspector] public Animator m_animator;
    protected Dictionary<int, MecanimState> d_states = new Dictionary<int, MecanimState>();
    protected Dictionary<string, int> d_hashConvert = new Dictionary<string, int>();

    protected MecanimState m_currentState = new MecanimState();
    protected MecanimState m_nextState;

    /// <summary>
    /// The setter ignores the same object and rebinds the reflected handlers on every real change.
    /// </summary>
    public MecanimState currentState { get { return m_currentState; } set { if (m_currentState.Equals(value)) { return; } m_currentState = value; ConfigureActions(); } }

    public bool IsInState(string stateName)
    {
        // The initial state has a null name until the animator first reaches a listed state.
        if (m_currentState.name != null)
        {
            return m_currentState.name.Equals(stateName);
        }
        return false;
    }

    public void TriggerState(string str)
    {
        // The animator needs a bool parameter named after each state for TriggerState and
        // ExitState to work.
        if (currentState.name == str) { return; }
        m_animator.SetBool(str, true);
    }

    public void SetFloat(string str, float val)
    {
        m_animator.SetFloat(str, val);
    }

    public void ExitState(string str)
    {
        m_animator.SetBool(str, false);
    }

    public class MecanimState
    {
        public string name;
        public int hash;
        public Action OnEnter = DoNothing;
        public Action OnExit = DoNothing;
        public Action OnUpdate = DoNothing;
        public Action OnLateUpdate = DoNothing;
        public Action<Collision> OnCollisionEnter = DoNothingCollision;
        public Action<Collider> OnTriggerEnter = DoNothingCollider;
    }

    private static void DoNothing() { }
    private static void DoNothingCollider(Collider other) { }
    private static void DoNothingCollision(Collision other) { }

    void Awake()
    {
        m_animator = GetComponent<Animator>();

        if (m_animator == null)
        {
            Debug.LogError("No animator in this Gameobject!");
        }

        foreach (string str in mecanim_states)
        {
            if (string.IsNullOrEmpty(str)) { continue; }
            MecanimState mis = new MecanimState();
            mis.name = str;
            // The hash uses layer 0's name plus the state name, e.g. "Base Layer.Run", to match
            // the nameHash of that layer's states.
            int hash = Animator.StringToHash(m_animator.GetLayerName(0) + "." + str);
            mis.hash = hash;
            // Duplicate names in mecanim_states make Add throw.
            d_states.Add(hash, mis);
            d_hashConvert.Add(mis.name, hash);
        }

        OnAwake();
    }

    void Start()
    {
        OnStart();
        // OnStart runs before the initial state is read, so subclass setup precedes the first
        // OnEnter.
        int hash = m_animator.GetCurrentAnimatorStateInfo(0).nameHash;

        if (d_states.ContainsKey(hash) && !m_currentState.Equals(d_states[hash]))
        {
            currentState = d_states[hash];
            currentState.OnEnter();
        }
    }

    void Update()
    {
        OnUpdate();

        currentState.OnUpdate();

        if (UseTransitionToChange)
        {
            // With transitions, the switch happens as soon as the animator starts moving into a
            // listed state; otherwise it happens only once that state is current.
            SetNextState();
        }
        else
        {
            SetNextStateNoTransition();
        }

        if (m_nextState != null)
        {
            currentState.OnExit();
            currentState = m_nextState;
            ConfigureActions();
            currentState.OnEnter();
            if (UseAutomatedParamaters)
            {
                // Clearing the state's bool parameter on entry stops a TriggerState call from
                // firing the transition again.
                m_animator.SetBool(currentState.name, false);
            }
            // Clearing the pending state makes each change run its callbacks once.
            m_nextState = null;
        }
    }

    void LateUpdate()
    {
        currentState.OnLateUpdate();
    }

    void SetNextState()
    {
        int hash = m_animator.GetNextAnimatorStateInfo(0).nameHash;

        if (d_states.ContainsKey(hash) && m_currentState.hash != hash)
        {
            m_nextState = d_states[hash];
        }
    }

    void SetNextStateNoTransition()
    {
        int hash = m_animator.GetCurrentAnimatorStateInfo(0).nameHash;

        if (d_states.ContainsKey(hash) && m_currentState.hash != hash)
        {
            m_nextState = d_states[hash];
        }
    }

    void ConfigureActions()
    {
        currentState.OnEnter = ConfigureAction<Action>("OnEnter", DoNothing);
        currentState.OnExit = ConfigureAction<Action>("OnExit", DoNothing);
        currentState.OnUpdate = ConfigureAction<Action>("OnUpdate", DoNothing);
        currentState.OnLateUpdate = ConfigureAction<Action>("OnLateUpdate", DoNothing);

        currentState.OnCollisionEnter = ConfigureAction<Action<Collision>>("OnCollisionEnter", DoNothingCollision);
        currentState.OnTriggerEnter = ConfigureAction<Action<Collider>>("OnTriggerEnter", DoNothingCollider);
    }

    T ConfigureAction<T>(string functionName, T Default) where T : class
    {
        Delegate func;
        // For state "Jump" this looks for "Jump_OnEnter" and the other handler names;
        // CreateDelegate throws if the found method's signature does not match T.
        var info = GetType().GetMethod(m_currentState.name + "_" + functionName,
                                       BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);

        if (info != null)
        {
            func = Delegate.CreateDelegate(typeof(T), this, info);
        }
        else
        {
            func = Default as Delegate;
        }
        return func as T;
    }

    protected virtual void OnAwake() { }
    protected virtual void OnStart() { }
    protected virtual void OnUpdate() { }

    void OnCollisionEnter(Collision other)
    {
        // Physics callbacks go to whichever state is current at the time of the collision.
        currentState.OnCollisionEnter(other);
    }

    void OnTriggerEnter(Collider other)
    {
        currentState.OnTriggerEnter(other);
    }
}
