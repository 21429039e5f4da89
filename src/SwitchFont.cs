/*
 * Swaps NGUI fonts between a Japanese and a Latin replacement according to the current
 * localization language. For each non-null font in the regular and bold lists, it sets the
 * replacement to a font loaded from the menu asset bundle. It also loads the chosen script's
 * material texture from its path plus ".png" if that material has none, and unloads the other
 * script's material texture and separate texture. The regular and bold lists follow the same steps
 * with their own material sets. Awake runs the switch once; a later call made while bFromAwake is
 * false also calls Resources.UnloadUnusedAssets.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwitchFont : MonoBehaviour {
	
	/// <summary>
	/// Regular-weight fonts whose replacement is swapped; null entries are skipped, and an empty
	/// list also skips all regular texture loading and unloading.
	/// </summary>
	public List<UIFont> _fonts = new List<UIFont>();
	
	public Material m_JapaneseMaterial = null;
	public Texture2D m_JapaneseTexture = null;
	public string m_Japanese_material_prefab_path;  
	
	public List<UIFont> _fontsBold = new List<UIFont>();
	
	public Material m_JapaneseBoldMaterial = null;
	public Texture2D m_JapaneseBoldTexture = null;
	public string m_JapaneseBold_material_prefab_path;  
	
	public Material m_LatinMaterial = null;
	public Texture2D m_LatinTexture = null;
	public string m_Latin_material_prefab_path;
	
	public Material m_LatinBoldMaterial = null;
	public Texture2D m_LatinBoldTexture = null;
	public string m_LatinBold_material_prefab_path; 
	
	/// <summary>
	/// ChangeFont releases unused assets only when this is false; Awake sets it true before
	/// calling, so the switch made from Awake never does.
	/// </summary>
	public bool bFromAwake = true;                                                 
 	
	void Awake () 
	{
		bFromAwake = true;
		
		ChangeFont();
		
	}
	
	public void 	ChangeFont()
	{
		foreach(UIFont font in _fonts)
		{
			if( null != font ) 
			{
				// This is an exact string comparison, so any other language name takes the Latin
				// branch.
				if(Localization.instance.currentLanguage == "Japanese")
				{
					// This load repeats for every listed font; with three fonts, the texture below
					// is loaded only on the first pass, because mainTexture is no longer null
					// afterwards.
					font.replacement = Utility.LoadResource("GUI/Font/FNT_Cine.prefab",  LoadAssetBundles.abMenuPrefabs, typeof(UIFont)) as UIFont;	
					
					if(m_JapaneseMaterial != null)
					{
						if(m_JapaneseMaterial.mainTexture == null)
						{
							Debug.Log("Japanese Font - Loading texture:" + m_Japanese_material_prefab_path);
							// The path field is stored without its extension; the direct cast
							// throws if the loaded object is not a Texture2D.
							m_JapaneseMaterial.mainTexture = (Texture2D)Utility.LoadResource(m_Japanese_material_prefab_path + ".png", LoadAssetBundles.abMenuPrefabs, typeof(Texture2D) );
						}
					}
						
					if(m_LatinMaterial != null)
					{
						// unload latin texture 
						if(m_LatinMaterial.mainTexture != null)
						{	
							Debug.Log("Latin Font - Unloading texture:" + m_LatinMaterial.mainTexture );
							// The Latin texture is released and the reference cleared, so a later
							// switch back reloads it through the null check.
							Resources.UnloadAsset(m_LatinMaterial.mainTexture);
							m_LatinMaterial.mainTexture = null;
						}
					}
					
					if(m_LatinTexture)
					{
						Resources.UnloadAsset(m_LatinTexture);
					}
					
				}
				else
				{
					font.replacement = Utility.LoadResource("GUI/Font/FNT_Play.prefab",  LoadAssetBundles.abMenuPrefabs, typeof(UIFont)) as UIFont;	
					
					if(m_LatinMaterial != null)
					{
						if(m_LatinMaterial.mainTexture == null)
						{
							Debug.Log("Latin Font - Loading texture:" + m_Latin_material_prefab_path);
							m_LatinMaterial.mainTexture = (Texture2D)Utility.LoadResource(m_Latin_material_prefab_path + ".png", LoadAssetBundles.abMenuPrefabs, typeof(Texture2D) );
						}
					}
					
					if(m_JapaneseMaterial != null)
					{
						// unload japanese texture 
						if(m_JapaneseMaterial.mainTexture != null)
						{	
							Debug.Log("Japanese Font - Unloading texture:" + m_JapaneseMaterial.mainTexture );
							Resources.UnloadAsset(m_JapaneseMaterial.mainTexture);
							m_JapaneseMaterial.mainTexture = null;
						}
					}
					
					if(m_JapaneseTexture)
					{
						Resources.UnloadAsset(m_JapaneseTexture);
					}
				}
				
			}
		}
		
		
		// Bold fonts repeat the same steps with the bold materials, textures and paths,
		// independently of the regular set.
		foreach(UIFont font in _fontsBold)
		{
			if( null != font ) 
			{
				if(Localization.instance.currentLanguage == "Japanese") 
				{
					font.replacement = Utility.LoadResource("GUI/Font/FNT_CineBold.prefab",  LoadAssetBundles.abMenuPrefabs, typeof(UIFont)) as UIFont;	
					
					if(m_JapaneseBoldMaterial != null)
					{
						if(m_JapaneseBoldMaterial.mainTexture == null)
						{
							Debug.Log("Japanese Bold Font - Loading texture:" + m_JapaneseBold_material_prefab_path);
							m_JapaneseBoldMaterial.mainTexture = (Texture2D)Utility.LoadResource(m_JapaneseBold_material_prefab_path + ".png", LoadAssetBundles.abMenuPrefabs, typeof(Texture2D) );
						}
					}
						
					if(m_LatinBoldMaterial != null)
					{
						// unload latin texture 
						if(m_LatinBoldMaterial.mainTexture != null)
						{	
							Debug.Log("Latin Bold Font - Unloading texture:" + m_LatinBoldMaterial.mainTexture );
							Resources.UnloadAsset(m_LatinBoldMaterial.mainTexture);
							m_LatinBoldMaterial.mainTexture = null;
						}
					}
					
					if(m_LatinBoldTexture)
					{
						Resources.UnloadAsset(m_LatinBoldTexture);
					}
					
				}
				else
				{
					font.replacement = Utility.LoadResource("GUI/Font/FNT_PlayBold.prefab",  LoadAssetBundles.abMenuPrefabs, typeof(UIFont)) as UIFont;	
					
					if(m_LatinBoldMaterial != null)
					{
						if(m_LatinBoldMaterial.mainTexture == null)
						{
							Debug.Log("Latin Bold Font - Loading texture:" + m_LatinBold_material_prefab_path);
							m_LatinBoldMaterial.mainTexture = (Texture2D)Utility.LoadResource(m_LatinBold_material_prefab_path + ".png", LoadAssetBundles.abMenuPrefabs, typeof(Texture2D) );
						}
					}
					
					if(m_JapaneseBoldMaterial != null)
					{
						// unload japanese texture 
						if(m_JapaneseBoldMaterial.mainTexture != null)
						{	
							Debug.Log("Japanese Bold Font - Unloading texture:" + m_JapaneseBoldMaterial.mainTexture );
							Resources.UnloadAsset(m_JapaneseBoldMaterial.mainTexture);
							m_JapaneseBoldMaterial.mainTexture = null;
						}
					}
					
					if(m_JapaneseBoldTexture )
					{
						Resources.UnloadAsset(m_JapaneseBoldTexture);
					}
				}
				
			}
		}
		
		if(!bFromAwake)
		{
			Resources.UnloadUnusedAssets();
			bFromAwake = false; 
		}
		
	}
    
}
