// Stand-in for Prime31's Utils (outside plug-in, not in the repository): logs an object, lists item by item.
using System.Collections;
using UnityEngine;

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			IEnumerable list = obj as IEnumerable;
			if (list == null || obj is string)
			{
				Debug.Log(obj == null ? "null" : obj.ToString());
				return;
			}
			int count = 0;
			foreach (object item in list)
			{
				object shown = item;
				if (item is DictionaryEntry)
					shown = ((DictionaryEntry)item).Key + ": " + ((DictionaryEntry)item).Value;
				Debug.Log("  " + (shown == null ? "null" : shown.ToString()));
				count++;
			}
			Debug.Log("(" + count + " items)");
		}
	}
}
