/*
 * On Start, activates each listed object that is set: all of them in the editor, and on devices
 * only those whose excluded build is not GooglePlay. It then configures AdColony with the bundle
 * version.
 */
using UnityEngine;

public class GenericActivator : MonoBehaviour 
{
	
	
	public enum BuildType
	{
		None,
		IoS,
		GooglePlay,
		Amazon,
		Samsung,
		Carrier
	};
	
	[System.Serializable	]
	public class Entity
	{
		public GameObject m_object;
		public BuildType m_excludeBuild;
		public iPhoneGeneration m_excludeModel;
	};
	
	public Entity[] m_entitiesToActivate;
	
	void Start()
	{
		for(int i = 0; i < m_entitiesToActivate.Length; ++i)
		{
			// Empty slots are skipped. Nothing is deactivated here, so an excluded object keeps
			// its scene state.
			if (m_entitiesToActivate[i].m_object)
			{
				if (Application.isEditor)  
				{
					m_entitiesToActivate[i].m_object.SetActive(true);
				}
				else if (m_entitiesToActivate[i].m_excludeBuild != BuildType.GooglePlay)
				{
				
					m_entitiesToActivate[i].m_object.SetActive(true);
					Debug.Log(" m_entitiesToActivate[i].m_object.name" + m_entitiesToActivate[i].m_object.name);
				}
			}
		}
		
		AdColony.Configure( PlatformInformation.GetBundleVersion() , "YOUR_ADCOLONY_APP_ID", new string[] { "YOUR_ADCOLONY_ZONE_ID" });
	
	}
}
