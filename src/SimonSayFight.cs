/*
 * Runs a memory-sequence minigame on the boss battle HUD. GenerateSequence picks m_SequenceLength
 * distinct HUD elements at random. Callers then step through them with ActivateNextElement until
 * IsAllSequenceDisplayed is true and enable input. The click and slide handlers then compare each
 * pick with the expected element. A right pick advances m_iNextElementToSelect and a wrong one
 * clears m_bSequenceInserted, so IsSequenceCorrectlyInserted is true only after every element was
 * matched with no miss. ShowCutLass and HideCutLass toggle the cutlass HUD group and keep the
 * HUD's other children active.
 */
using UnityEngine;
using System.Collections;

public class SimonSayFight : MonoSingleton<SimonSayFight>
{	
	
    /// <summary>
    /// Holds UICutlassElement objects, cast back on every read.
    /// </summary>
    private ArrayList m_ChosenSequence;
    public int m_SequenceLength = 3;
    public float m_ShowTime = 3.0f;
    public float m_WaitInputTime = 2.0f;
    /// <summary>
    /// True from GenerateSequence until the first wrong pick; the setter lets outside code reset
    /// it.
    /// </summary>
    private bool m_bSequenceInserted;
    /// <summary>
    /// -1 before the first ActivateNextElement, so the first call shows index 0.
    /// </summary>
    private int m_iCurrentElement = -1;
    private float m_fElementShowTime;
    /// <summary>
    /// Index in m_ChosenSequence of the element expected next; it equals Count once every element
    /// has been matched.
    /// </summary>
    private int m_iNextElementToSelect = -1;
    private HudBossBattle.ESequenceType m_eCurrentSequenceType;

    public bool SequenceInserted
    {
        set { m_bSequenceInserted = value; }
    }

    public float ElementShowTime
    {
        get { return m_fElementShowTime; }
    }

    public HudBossBattle.ESequenceType CurrentSequenceType
    {
        get { return m_eCurrentSequenceType; }
        set { m_eCurrentSequenceType = value; }
    }

    private void Awake()
    {
        if (m_ChosenSequence == null)
        {
            m_ChosenSequence = new ArrayList();
        }

        m_eCurrentSequenceType = HudBossBattle.ESequenceType.eAttack;
    }



    public void ShowCutLass()
    {
        NGUITools.SetActive(HudManager.Instance.guiBossBattle, true);
        HudBossBattle.Instance.Initialize();
        int num = HudBossBattle.Instance.transform.GetChildCount();
        Transform child = null;
        for (int i = 0; i < num; i++)
        {
            child = HudBossBattle.Instance.transform.GetChild(i);
            // Cutlass container: its sub-elements are all hidden, then the container is shown, so
            // it appears empty.
            if (child.tag == "BossBattleCutlass")
            {
                int subnum = child.transform.GetChildCount();
                Transform subchild = null;
                for (int j = 0; j < subnum; j++)
                {
                    subchild = child.GetChild(j);
                    subchild.gameObject.SetActive(false);
                }
                child.gameObject.SetActive(true);
            }
            else
            {
                child.gameObject.SetActive(true);
            }
        }
    }

    public void HideCutLass()
    {
        int num = HudBossBattle.Instance.transform.GetChildCount();
        Transform child = null;
        for (int i = 0; i < num; i++)
        {
            child = HudBossBattle.Instance.transform.GetChild(i);
            if (child.tag == "BossBattleCutlass")
            {
                int subnum = child.transform.GetChildCount();
                Transform subchild = null;
                for (int j = 0; j < subnum; j++)
                {
                    subchild = child.GetChild(j);
                    subchild.gameObject.SetActive(false);
                }

                // Both the sub-elements and the container are hidden here, while the other HUD
                // children are kept active.
                child.gameObject.SetActive(false);
            }
            else
            {
                child.gameObject.SetActive(true);
            }

        }
    }
    
    public void GenerateSequence()
    {
        m_bSequenceInserted = true;
        m_ChosenSequence.Clear();
        m_iCurrentElement = -1;
        m_iNextElementToSelect = 0;
        // Example: 3 s over 3 elements gives 1 s each; a length of 0 makes this float division
        // yield infinity.
        m_fElementShowTime = m_ShowTime / m_SequenceLength;
        int iNumElements = HudBossBattle.Instance.GetElementsNumber();
        System.Collections.Generic.List<int> IndexList = new System.Collections.Generic.List<int>(iNumElements);
        for (int i = 0; i < iNumElements; i++)
        {
            IndexList.Add(i);
        }
        // Random.seed is global, so this also resets the numbers other Random users get. Calls
        // within the same rounded second produce the same sequence.
        Random.seed = Mathf.RoundToInt(Time.realtimeSinceStartup);
        // Drawn indices are removed, so no element repeats. If m_SequenceLength exceeds the
        // element count, the list empties and IndexList[0] throws.
        while (m_ChosenSequence.Count < m_SequenceLength)
        {
            int iIndexIndex = Random.Range(0, IndexList.Count);
            int iIndex = IndexList[iIndexIndex];
            IndexList.RemoveAt(iIndexIndex);

            m_ChosenSequence.Add(HudBossBattle.Instance.GetElement(iIndex));
        }
    }

    public void ActivateNextElement()
    {
        m_iCurrentElement++;
        // No bounds check: calling again after IsAllSequenceDisplayed is true reads past the end
        // and throws.
        UICutlassElement NextElement = (UICutlassElement)m_ChosenSequence[m_iCurrentElement];
        HudBossBattle.Instance.ActivateElement(NextElement.Index, m_eCurrentSequenceType);
    }

    public bool IsAllSequenceDisplayed()
    {
        // For length 3, this becomes true after the third ActivateNextElement call, when the index
        // reaches 2.
        return (m_iCurrentElement >= m_SequenceLength - 1);
    }

    public bool IsSequenceCorrectlyInserted()
    {
        return (m_bSequenceInserted && m_iNextElementToSelect >= m_ChosenSequence.Count);
    }

    public bool IsSequenceInserted()
    {
        return m_bSequenceInserted;
    }

    public void EnableInput(bool bValue)
    {
        HudBossBattle.Instance.SetInputAllowed(bValue);
    }

    public bool IsInputEnabled()
    {
        return HudBossBattle.Instance.InputAllowed;
    }
    
    public void OnClickElement(int index, UICutlassElement.EElementType eType, bool bAlreadySelected)
    {
        if (HudBossBattle.Instance.InputAllowed)
        {
            // Read before any check, so once all elements are matched this index equals Count and
            // throws. Input must therefore be disabled when the sequence is complete.
            UICutlassElement NextElement = (UICutlassElement)m_ChosenSequence[m_iNextElementToSelect];
            if (!bAlreadySelected)
            {
                Debug.Log("SimonSay - OnClick called on " + index);
                if (index == NextElement.Index)
                {
                    m_iNextElementToSelect++;

                    StartCoroutine(OnClickAnimation(NextElement.gameObject, true));
                }
                else
                {
                    // A wrong pick doesn't advance the index. Later right picks still advance it,
                    // but the result stays failed until GenerateSequence or the setter restores
                    // the flag.
                    m_bSequenceInserted = false;
                    // Both outcomes animate and hide the expected element, not the one at the
                    // pressed index.
                    StartCoroutine(OnClickAnimation(NextElement.gameObject, false));
                }
            }
        }
    }

    /// <summary>
    /// Same matching rules and state changes as OnClickElement; only the log text differs.
    /// </summary>
    public void OnSlideElement(int index, UICutlassElement.EElementType eType, bool bAlreadySelected)
    {
        if (HudBossBattle.Instance.InputAllowed)
        {
            UICutlassElement NextElement = (UICutlassElement)m_ChosenSequence[m_iNextElementToSelect];
            if (!bAlreadySelected)
            {
                Debug.Log("SimonSay - OnSlide called on " + index);
                if (index == NextElement.Index)
                {
                    m_iNextElementToSelect++;

                    StartCoroutine(OnClickAnimation(NextElement.gameObject, true));
                }
                else
                {
                    m_bSequenceInserted = false;
                    StartCoroutine(OnClickAnimation(NextElement.gameObject, false));
                }
            }
        }
    }

    IEnumerator OnClickAnimation(GameObject button, bool success)
    {
    if (button)
                {
        if (success)
        {
        }
        // The element is hidden after half a second; a null or destroyed button ends the coroutine
        // without waiting.
        yield return new WaitForSeconds(0.5f);

        button.SetActive(false);

        yield break;
        }
    }
}
