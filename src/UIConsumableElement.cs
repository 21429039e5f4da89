/*
 * Consumable slot that passes its type, CreditMagnet by default, to the consumables manager on
 * click when that manager exists.
 */
using UnityEngine;

public class UIConsumableElement : MonoBehaviour {


    public Consumable.EType m_Type = Consumable.EType.CreditMagnet;

    public void OnClick()
    {
        if(MonoSingleton<PlayerConsumablesManager>.Instance != null)
            MonoSingleton<PlayerConsumablesManager>.Instance.OnConsumableItemSelected(m_Type);
    }
}
