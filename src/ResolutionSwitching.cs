/*
 * In device builds, points each listed NGUI reference atlas at an SD or HD variant loaded by name.
 * In the editor, the atlases are left as they are.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResolutionSwitching : MonoBehaviour
{
	[SerializeField]
	List<UIAtlas> _referenceAtlases = new List<UIAtlas>();

	bool _useSDAssets;

	void Awake()
	{
		if ( !Application.isEditor )
		{
			SetReferenceAtlases();
		}
	}

	private void SetReferenceAtlases()
	{
		// The device class is read once, so all atlases get the same variant. For example, an
		// atlas named Menu on an SD device loads GUI/Atlas/Menu_SD.prefab.
		_useSDAssets = DeviceInfo.IsSD();

		foreach ( UIAtlas atlas in _referenceAtlases )
		{
			// Null slots in the serialized list are skipped.
			if ( atlas != null )
			{
				//get atlas name
				string atlasName;
				if(_useSDAssets)
				{	
					atlasName = atlas.name + "_SD";
				}
				else
				{	
					atlasName = atlas.name + "_HD";
				}
				// and load the pointed to atlas through that name
				atlas.replacement = Utility.LoadResource("GUI/Atlas/" + atlasName + ".prefab", LoadAssetBundles.abMenuPrefabs, typeof(UIAtlas)) as UIAtlas;
			}
		}
	}
}
