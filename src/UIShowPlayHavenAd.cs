/*
 * Forwards the click to the assigned GameObject by SendMessage; nothing happens when none is
 * assigned.
 */
using UnityEngine;

public class UIShowPlayHavenAd : MonoBehaviour
{
	public GameObject m_playHavenAd;


	public void OnClick ()
	{
		if(m_playHavenAd)
		{
			m_playHavenAd.SendMessage("RequestPlayHavenContent");
		}
	}
}
