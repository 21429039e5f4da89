using UnityEngine;

/// <summary>
/// Plays one of its audio sources and ends at once. The source is picked by RandomValue, the
/// variant index the boss battle draws for its attack, so the sound matches the animation.
/// </summary>
public class AudioSourceIngredient : Ingredient
{
	/// <summary>
	/// Shared by every audio step; indexes past the end wrap around.
	/// </summary>
	public static int RandomValue = 0;

	public AudioSource[] m_AudioSources;

	private AudioSource m_Playing;

	public override void Execute()
	{
		base.Execute();

		if(m_AudioSources != null && m_AudioSources.Length > 0)
		{
			m_Playing = m_AudioSources[Mathf.Abs(RandomValue) % m_AudioSources.Length];
			if(m_Playing != null)
			{
				m_Playing.Play();
			}
		}
		IsOver = true;
	}

	public override void Stop()
	{
		base.Stop();
		if(m_Playing != null)
		{
			m_Playing.Stop();
		}
	}
}
