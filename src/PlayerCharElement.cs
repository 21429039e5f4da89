/*
 * Shows or hides this object for a character element according to its logic type and the current
 * game-logic state. Core and run elements are shown whenever Activate(true) is called. Free-fall
 * elements are shown only during FreeFall or EnteringFreeFall, and zip-line elements only during
 * ZipLine. Activate(false) hides every type.
 */
using UnityEngine;

public class PlayerCharElement : MonoBehaviour 
{
    public enum EGameLogicType
    {
        CoreElement, 
        
        FreeFallElement,
        
        ZipLineElement,
        
        RunElement
    }

    public EGameLogicType m_ElementLogic;

    public void Activate (bool bValue)
    {
		if (bValue)
		{
			if (m_ElementLogic == EGameLogicType.CoreElement)
			{
				gameObject.SetActive(true);
			}
			else 
			{
				if ((GameLogic.Instance.IsInState("FreeFall") || GameLogic.Instance.IsInState("EnteringFreeFall")) && m_ElementLogic == EGameLogicType.FreeFallElement)
				{
					gameObject.SetActive(true);
				}
                else if(GameLogic.Instance.IsInState("ZipLine") && m_ElementLogic == EGameLogicType.ZipLineElement)
                {
                    gameObject.SetActive(true);
                }
				else if (m_ElementLogic == EGameLogicType.RunElement)
				{
					gameObject.SetActive(true);
				}
				else
				{
					gameObject.SetActive(false);
				}
			}
		}
		else
		{
			gameObject.SetActive(false);
		}
    }
}
