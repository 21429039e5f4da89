/*
 * Routes shop UI requests to one of two shop HUDs, HudShop or HudInGameShop, based on a stored
 * shop type. Initialize records the type and sets up that shop. Every later call switches on the
 * stored type and forwards to the matching MonoSingleton, doing nothing for None. Most forwarders
 * first drop the type to None when neither shop's Instance exists, so calls made after both shops
 * are gone are ignored. The manager itself is a singleton that is found or created on first use
 * and survives scene loads.
 */
using UnityEngine;
using com.sellaria;

public class HudShopsManager : MonoBehaviour 
{
	/// <summary>
	/// None is the value after Awake and makes every forwarder a no-op; IsWaitPopUpShown returns
	/// false for it.
	/// </summary>
	public enum EShopType
	{
		None = 0,
		HudMenuShop,
		HudInGameShop
	}

	/// <summary>
	/// Set by the Awake of the first instance or by the Instance getter; later instances leave it
	/// unchanged.
	/// </summary>
	private static HudShopsManager m_Instance	= null;

	#region members
	/// <summary>
	/// Selects the forwarding target. It is written by Initialize and the CurrentShop setter, and
	/// reset to None by the forwarders' guard.
	/// </summary>
	private EShopType m_CurrentType;
	#endregion //members

	#region Accessors / Mutators
	/// <summary>
	/// Looks for an existing component in the scene first and builds a new GameObject only when
	/// none is found. On an active object, AddComponent runs Awake at once, so the new component
	/// has already claimed m_Instance and called DontDestroyOnLoad before GetComponent assigns the
	/// same component again.
	/// </summary>
	public static HudShopsManager Instance
	{
		//should only be called in delayed scripts (like start, awake, update...etc)
		get
	   	{
			if( m_Instance == null )
			{
				m_Instance = (HudShopsManager)GameObject.FindObjectOfType(typeof(HudShopsManager));
		
				if( m_Instance == null)
				{
					GameObject go = new GameObject("HudShopsManager");
					go.AddComponent<HudShopsManager>();

					m_Instance = go.GetComponent<HudShopsManager>();
				}
			}
			return m_Instance;
		}
	}

	/// <summary>
	/// Setting this directly changes the target without calling the shop's Initialize.
	/// </summary>
	public EShopType CurrentShop
	{
		get { return m_CurrentType; }
		set { m_CurrentType = value; }
	}
	#endregion //accessors / mutators

	void Awake()
	{
		if(m_Instance == null)
		{
			// first instance, make this the Singleton;
			m_Instance = this;
			m_Instance.OnAwake();
			
		}
	}
	
	/// <summary>
	/// Runs only for the instance that became the singleton. DontDestroyOnLoad keeps the stored
	/// shop type alive across scene loads.
	/// </summary>
	void OnAwake()
	{
		m_CurrentType = EShopType.None;
		DontDestroyOnLoad(this.gameObject);
	}
	
	/// <summary>
	/// Stores the type before initializing, so later forwarders target the same shop. Passing None
	/// only clears the target and initializes nothing.
	/// </summary>
	public void Initialize(EShopType type)
	{
		m_CurrentType = type;

		switch(type)
		{
		case EShopType.HudMenuShop:
			MonoSingleton<HudShop>.Instance.Initialize();
			break;
		case EShopType.HudInGameShop:
			MonoSingleton<HudInGameShop>.Instance.Initialize();
			break;
		default:
			break;
		}
	}

	public void UpdateElements()
	{
		// When both shops are gone, the type is forgotten so the switch below forwards nothing.
		// The same guard repeats in the other forwarders.
		if(HudShop.Instance == null && HudInGameShop.Instance == null)
		{
			m_CurrentType = HudShopsManager.EShopType.None;
		}

		switch(m_CurrentType)
		{
		case EShopType.HudMenuShop:
			MonoSingleton<HudShop>.Instance.UpdateElements();
			break;
		case EShopType.HudInGameShop:
			MonoSingleton<HudInGameShop>.Instance.UpdateElements();
			break;
		default:
			break;
		}
	}
	
	public void Refresh()
	{
		if(HudShop.Instance == null && HudInGameShop.Instance == null)
		{
			m_CurrentType = HudShopsManager.EShopType.None;
		}

		switch(m_CurrentType)
		{
		case EShopType.HudMenuShop:
			MonoSingleton<HudShop>.Instance.Refresh();
			break;
		case EShopType.HudInGameShop:
			MonoSingleton<HudInGameShop>.Instance.Refresh();
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Unlike the guarded forwarders, this method and OnBuyButtonClick act on the stored type alone
	/// and do not check whether a shop still exists.
	/// </summary>
	public void SwitchToPanel(EStoreElementType eType)
	{
		switch(m_CurrentType)
		{
		case EShopType.HudMenuShop:
			MonoSingleton<HudShop>.Instance.SwitchToPanel(eType);
			break;
		case EShopType.HudInGameShop:
			MonoSingleton<HudInGameShop>.Instance.SwitchToPanel(eType);
			break;
		default:
			break;
		}
	}

	public void OnBuyButtonClick(UIShopButton button, UIShopElement element)
	{
		switch(m_CurrentType)
		{
		case EShopType.HudMenuShop:
			MonoSingleton<HudShop>.Instance.OnBuyButtonClick(button, element);
			break;
		case EShopType.HudInGameShop:
			MonoSingleton<HudInGameShop>.Instance.OnBuyButtonClick(button, element);
			break;
		default:
			break;
		}
	}

	public void ShowCantBuyPopUp(UIShopButton button, UIShopElement element)
	{
		if(HudShop.Instance == null && HudInGameShop.Instance == null)
		{
			m_CurrentType = HudShopsManager.EShopType.None;
		}

		switch(m_CurrentType)
		{
		case EShopType.HudMenuShop:
			MonoSingleton<HudShop>.Instance.ShowCantBuyPopUp(button, element);
			break;
		case EShopType.HudInGameShop:
			MonoSingleton<HudInGameShop>.Instance.ShowCantBuyPopUp(button, element);
			break;
		default:
			break;
		}
	}
	
	public void UpdateBalance()
	{
		if(HudShop.Instance == null && HudInGameShop.Instance == null)
		{
			m_CurrentType = HudShopsManager.EShopType.None;
		}

		switch(m_CurrentType)
		{
		case EShopType.HudMenuShop:
			MonoSingleton<HudShop>.Instance.UpdateBalance();
			break;
		case EShopType.HudInGameShop:
			MonoSingleton<HudInGameShop>.Instance.UpdateBalance();
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Returns the active shop's wait-popup flag, or false when the type is None or both shops are
	/// gone.
	/// </summary>
	public bool IsWaitPopUpShown()
	{
		if(HudShop.Instance == null && HudInGameShop.Instance == null)
		{
			m_CurrentType = HudShopsManager.EShopType.None;
		}

		switch(m_CurrentType)
		{
		case EShopType.HudMenuShop:
			return MonoSingleton<HudShop>.Instance.IsWaitPopUpShown;
		case EShopType.HudInGameShop:
			return MonoSingleton<HudInGameShop>.Instance.IsWaitPopUpShown;
		default:
			return false;
		}
	}

	public void HideWaitPopup()
	{
		if(HudShop.Instance == null && HudInGameShop.Instance == null)
		{
			m_CurrentType = HudShopsManager.EShopType.None;
		}

		switch(m_CurrentType)
		{
		case EShopType.HudMenuShop:
			MonoSingleton<HudShop>.Instance.HideWaitPopup();
			break;
		case EShopType.HudInGameShop:
			MonoSingleton<HudInGameShop>.Instance.HideWaitPopup();
			break;
		default:
			break;
		}
	}

	public void ShowWaitPopup()
	{
		if(HudShop.Instance == null && HudInGameShop.Instance == null)
		{
			m_CurrentType = HudShopsManager.EShopType.None;
		}

		switch(m_CurrentType)
		{
		case EShopType.HudMenuShop:
			MonoSingleton<HudShop>.Instance.ShowWaitPopup();
			break;
		case EShopType.HudInGameShop:
			MonoSingleton<HudInGameShop>.Instance.ShowWaitPopup();
			break;
		default:
			break;
		}
	}

	public void ShowAlreadyBoughtPopUp()
	{
		if(HudShop.Instance == null && HudInGameShop.Instance == null)
		{
			m_CurrentType = HudShopsManager.EShopType.None;
		}

		switch(m_CurrentType)
		{
		case EShopType.HudMenuShop:
			MonoSingleton<HudShop>.Instance.ShowAlreadyBoughtPopUp();
			break;
		case EShopType.HudInGameShop:
			MonoSingleton<HudInGameShop>.Instance.ShowAlreadyBoughtPopUp();
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Hands eResult unchanged to the active shop's own ShowBuyFailPopUp.
	/// </summary>
	public void ShowBuyFailPopUp(StorePurchase.PurchaseResult eResult)
	{
		if(HudShop.Instance == null && HudInGameShop.Instance == null)
		{
			m_CurrentType = HudShopsManager.EShopType.None;
		}

		switch(m_CurrentType)
		{
		case EShopType.HudMenuShop:
			MonoSingleton<HudShop>.Instance.ShowBuyFailPopUp(eResult);
			break;
		case EShopType.HudInGameShop:
			MonoSingleton<HudInGameShop>.Instance.ShowBuyFailPopUp(eResult);
			break;
		default:
			break;
		}
	}
}
