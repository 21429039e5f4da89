/*
 * Shows hit points as child notch objects named hp01, hp02 and so on up to m_MaxSprites. InitHP
 * collects the notches that exist, in order, and hides those past the maximum. UpgradeHP shows the
 * single notch just past the given maximum. ResetHP toggles the "slot" child of each collected
 * notch by its position in the list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIHealthBar : MonoBehaviour
{
	private int 	m_iMaxHP;
	public int 		m_MaxSprites = 10;
    private ArrayList m_hpBar = new ArrayList();

    public void InitHP(int iMaxHP)
    {
       m_iMaxHP = iMaxHP;
    	for(int i = 1; i <= m_MaxSprites; i++)
    	{
	        // The two-digit format gives hp03 for 3 and hp10 for 10.
	        string shortID = i.ToString("00");
	        Transform hpNode = this.transform.FindChild("hp" + shortID);
            GameObject notch = null;
	        if (hpNode)
	        {
	          notch = hpNode.gameObject;
              m_hpBar.Add(notch);
	            // With iMaxHP 4 and 10 sprites, hp05 through hp10 are collected but hidden.
	            if (i > m_iMaxHP)
	            {
	              notch.SetActive(false);
	            }
	        }
    	}
    }

    public void UpgradeHP(int iCurrentMaxHP)
    {
       // With iCurrentMaxHP 4 the maximum becomes 5 and hp05 is shown. If that child is missing,
       // only m_iMaxHP changes.
       m_iMaxHP = iCurrentMaxHP + 1;
	   string shortID = m_iMaxHP.ToString("00");
       Transform hpNode = this.transform.FindChild("hp" + shortID);
       if(hpNode)
        {
            GameObject hpNotch = hpNode.gameObject;
            hpNotch.SetActive(true);
        }
    }

    private IEnumerator AnimateHP(GameObject go, float delay)
    {
        yield return new WaitForSeconds(delay);
        go.SetActive(false);
    }

    public void ResetHP(int iMaxHP)
    {
        GameObject go = null;
        // Positions are zero-based, so with iMaxHP 3 the first three collected notches show their
        // slot and the rest hide it. Notches missing during InitHP shift the later ones down.
        for(int i = 0; i < m_hpBar.Count; i++)
        {
            go = m_hpBar[i] as GameObject;
            GameObject emptySlot = go.transform.FindChild("slot").gameObject;
            if(i < iMaxHP)
            {
                emptySlot.SetActive(true);
            }
            else
            {
                emptySlot.SetActive(false);
            }
        }
    }
}
