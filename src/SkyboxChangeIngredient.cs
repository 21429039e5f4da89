/*
 * Instant step that switches the skybox between level and free-fall materials and, when changeFog
 * is set, also the fog colour and the main camera background. It marks itself over inside Execute,
 * so a containing sequence moves on at its next Update.
 */
using UnityEngine;

public class SkyboxChangeIngredient : Ingredient
{
	public bool EnterFreeFall;
	public Material SkyboxFreefall;
	public Material SkyBox;
	public Color fogColorLevel;
	public Color fogColorFreeFall;
	public bool changeFog;

	public override void Execute()
	{
		base.Execute();

		if(EnterFreeFall)
		{
			if(SkyboxFreefall)
			{
				RenderSettings.skybox = SkyboxFreefall;
				// When changeFog is set, the block below turns fog back on. Fog therefore stays
				// off in free fall only when changeFog is false.
				RenderSettings.fog = false;
			}

			if(changeFog)
			{
				RenderSettings.fog = true;
				RenderSettings.fogColor = fogColorFreeFall;

				Camera.main.backgroundColor = fogColorFreeFall;
			}
		}
		else
		{
			if(SkyBox)
			{
				RenderSettings.skybox = SkyBox;
				RenderSettings.fog = true;
			}

			if(changeFog)
			{
				RenderSettings.fog = true;
				RenderSettings.fogColor = fogColorLevel;

				Camera.main.backgroundColor = fogColorLevel;
			}
		}
		 
		IsOver = true;
	} 
}
