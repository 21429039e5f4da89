/*
 * Drives the boss-battle HUD: two health bars plus Cutlass elements, buttons to tap and sliders to
 * swipe. Initialize must run first; it fills the health bars, registers this object as an input
 * listener and indexes the child elements, and SetInputAllowed and GetElementsNumber rely on that
 * index. ActivateElement shows and fills one element; taps and right swipes reported by
 * InputManager are turned into element indices and forwarded to SimonSayFight. Each element's
 * AlreadySelected tells SimonSayFight whether it was already used and is reset whenever input is
 * enabled.
 */
using UnityEngine;
using com.sellaria;
using System.Collections.Generic;

public class HudBossBattle : MonoSingleton<HudBossBattle>, IInputListener
{
    public enum ESequenceType
    {
        eAttack,
        eDefense
    }

    public UIHealthBar PlayerHealthBar;
    public UIHealthBar BossHealthBar;

    public Color m_AttackColor = Color.blue;
    public Color m_DefenseColor = Color.red;
    public Color m_IdleColor = Color.white;
    public Color m_PressedColor = Color.gray;

    /// <summary>
    /// Keyed by element index 0..n-1 in the order GetComponentsInChildren returns them; null until
    /// Initialize builds it.
    /// </summary>
    private Dictionary<int, GameObject> m_CutlassElements;

    private bool m_bInputAllowed;
    private bool m_bInitialized;

    #region accessors

    public bool InputAllowed
    { get { return m_bInputAllowed; } }
    #endregion

    // Use this for initialization
    protected override void OnAwake()
    {
        // Cleared on awake so the first Initialize call does the setup; later calls return at
        // once.
        m_bInitialized = false;
    }

    public void Initialize()
    {
        if (!m_bInitialized)
        {
            m_bInitialized = true;
            // The player bar starts from the player's current health, the boss bar from the boss's
            // maximum, and the boss bar is left untouched when no Boss exists yet.
            if (PlayerHealthBar != null)
                PlayerHealthBar.InitHP(PlayerHealth.Instance.Health);
            else
                Debug.LogWarning("No Player HP Bar in the HUD Battle Manager! - Maybe you miss to add it in the inspector?");

            if (BossHealthBar != null)
            {
                if (Boss.Instance != null)
                {
                    BossHealthBar.InitHP(Boss.Instance.m_MaxHealth);
                }
            }
            else
                Debug.LogWarning("No Boss HP Bar in the HUD Battle Manager! - Maybe you miss to add it in the inspector?");

            // Input stays off after setup until SetInputAllowed(true) is called.
            m_bInputAllowed = false;

            if (m_CutlassElements == null)
            {
                InputManager.Instance.AddListener(this);
                m_CutlassElements = new Dictionary<int, GameObject>();
                UICutlassElement[] elems = GetComponentsInChildren<UICutlassElement>();
                UIWidget widget = null;
                for (int i = 0; i < elems.Length; i++)
                {
                    // Each element's Index is set to its dictionary key, so a gesture on it maps
                    // back to the same entry; the UIWidget found on it or its children is what
                    // InputManager treats as the gesture area.
                    elems[i].Index = i;
                    m_CutlassElements.Add(i, elems[i].gameObject);
                    widget = elems[i].gameObject.GetComponentInChildren<UIWidget>();
                    InputManager.Instance.AddAreaGestureWidget(widget);
                }
            }
        }
    }

    public void SetInputAllowed(bool bValue)
    {
        // The area gesture is toggled before the flag; enabling also clears AlreadySelected on
        // every element so each element can be chosen again.
        InputManager.Instance.EnableAreaGesture(bValue);
        m_bInputAllowed = bValue;
        if (bValue)
        {
            //Reset all the elements
            UICutlassElement element = null;
            // Requires Initialize to have built the dictionary; the loop reads keys 0..Count-1,
            // matching the contiguous keys Initialize assigns.
            for (int i = 0; i < m_CutlassElements.Count; i++)
            {
                element = m_CutlassElements[i].GetComponent<UICutlassElement>();
                element.AlreadySelected = false;
            }
        }        
    }

    public int GetElementsNumber()
    {
        return m_CutlassElements.Count;
    }

    #region Cutlass functions

    /// <summary>
    /// Shows element i and starts its fill in the given sequence type: a button element uses its
    /// SRC_FillRoundButton and the HudBoss_FingerButton animation, a slider its SRC_FillSwipeButton
    /// and HudBoss_Swipe. An element lacking the matching fill component is left unchanged; an
    /// unknown index only logs an error.
    /// </summary>
    public void ActivateElement(int i, ESequenceType type)
    {
        if (m_CutlassElements.ContainsKey(i))
        {
            UICutlassElement element = m_CutlassElements[i].GetComponent<UICutlassElement>();
            if (element.m_Type == UICutlassElement.EElementType.eButton)
            {
                //Activate the element
                SRC_FillRoundButton button = m_CutlassElements[i].GetComponent<SRC_FillRoundButton>();
                if (button)
                {
                    button.SetSequenceType(type);
                    button.gameObject.SetActive(true);
                    ActiveAnimation.Play(button.gameObject.GetComponent<Animation>(), "HudBoss_FingerButton", AnimationOrTween.Direction.Forward);
                    //play fill animation
                    button.FillButton();
                    Debug.Log("Activating element " + i);
                }
            }
            else if (element.m_Type == UICutlassElement.EElementType.eSlider)
            {
                SRC_FillSwipeButton swipeButton = m_CutlassElements[i].GetComponent<SRC_FillSwipeButton>();
                if (swipeButton)
                {
                    swipeButton.SetSequenceType(type);
                    swipeButton.gameObject.SetActive(true);
                    ActiveAnimation.Play(swipeButton.gameObject.GetComponent<Animation>(), "HudBoss_Swipe", AnimationOrTween.Direction.Forward);
                    //play fill animation
                    swipeButton.FillButton();
                    Debug.Log("Activating element " + i);
                }
            }

            Debug.Log("Trying to Activate element " + i);
        }
        else
        {
            Debug.LogError("ActivateElement - There is no Cutlass button with index " + i);
        }
    }

    public void DeactivateElement(int i)
    {
        if (m_CutlassElements.ContainsKey(i))
        {
            UICutlassElement element = m_CutlassElements[i].GetComponent<UICutlassElement>();
            if (element.m_Type == UICutlassElement.EElementType.eButton)
            {
                SRC_FillRoundButton button = m_CutlassElements[i].GetComponent<SRC_FillRoundButton>();
                if (button)
                {
                    Debug.Log("Deactivating element " + i);
                }
            }
            else if (element.m_Type == UICutlassElement.EElementType.eSlider)
            {
                SRC_FillSwipeButton swipeButton = m_CutlassElements[i].GetComponent<SRC_FillSwipeButton>();
                if (swipeButton)
                {
                    Debug.Log("Deactivating element " + i);
                }
            }        
        }
        else
        {
            Debug.LogError("DeactivateElement - There is no Cutlass button with index " + i);
        }
    }
    #endregion
    /// <summary>
    /// Returns null for an index not in the dictionary instead of logging, so callers must check
    /// the result.
    /// </summary>
    public UICutlassElement GetElement(int i)
    {
        if (m_CutlassElements.ContainsKey(i))
        {
            return m_CutlassElements[i].GetComponent<UICutlassElement>();
        }
        return null;
    }

    #region IInputListener implementation

    public void OnSwipe(SwipeGesture gesture, GameObject startSwipe)
    {
        // Only right swipes count; others, and any swipe while no SimonSayFight exists, are
        // ignored.
        if (gesture.Direction == FingerGestures.SwipeDirection.Right)
        {
            if (SimonSayFight.Instance != null)
            {
                if (startSwipe != null)
                {
                    // The gesture object is a child of the element, so the UICutlassElement is
                    // read from its parent; swipes that start on a button element are ignored
                    // here.
                    UICutlassElement element = startSwipe.transform.parent.gameObject.GetComponent<UICutlassElement>();
                    if (element.m_Type == UICutlassElement.EElementType.eSlider)
                    {
                        // AlreadySelected is passed before it is set, so SimonSayFight learns
                        // whether this slider was already swiped since input was last enabled; the
                        // HudBoss_SwipeDone animation then plays on the element.
                        SimonSayFight.Instance.OnSlideElement(element.Index, element.m_Type, element.AlreadySelected);
                        //Play the feedback animation for the swipe!
                        ActiveAnimation.Play(startSwipe.transform.parent.gameObject.GetComponent<Animation>(), "HudBoss_SwipeDone", AnimationOrTween.Direction.Forward);

                        element.AlreadySelected = true;
                    }
                }
                else
                {
                    Debug.LogWarning("startSwipe is NULL! Investigate");                    
                }
            }
        }
    }

    /// <summary>
    /// Mirror of OnSwipe for buttons: any tap counts, slider elements are ignored, and
    /// HudBoss_FingerButtonPress plays after the result is forwarded.
    /// </summary>
    public void OnTap(TapGesture gesture, GameObject startTap)
    {
        if (SimonSayFight.Instance != null)
        {

            if (startTap != null)
            {
                UICutlassElement element = startTap.transform.parent.gameObject.GetComponent<UICutlassElement>();
                if (element.m_Type == UICutlassElement.EElementType.eButton)
                {
                    SimonSayFight.Instance.OnClickElement(element.Index, element.m_Type, element.AlreadySelected);

                    Debug.Log("CUTLASS POSITIVE FEEDBACK 1");
                    ActiveAnimation.Play(startTap.transform.parent.gameObject.GetComponent<Animation>(), "HudBoss_FingerButtonPress", AnimationOrTween.Direction.Forward);
                    Debug.Log("CUTLASS POSITIVE FEEDBACK 2");
                    element.AlreadySelected = true;
                }
            }
            else
            {
                Debug.LogWarning("startTap is NULL! Investigate");                    
            }
        }
    }

    /// <summary>
    /// Tilt and drag are part of IInputListener but have no effect on the boss HUD.
    /// </summary>
    public void OnTilt(Vector3 vTilt)
    {}

    public void OnDrag(DragGesture gesture, Vector2 vNormalizedDistance, GameObject startDrag)
    {}
    #endregion
}
