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
			if (list == null)
			{
				Debug.Log(obj == null ? "null" : obj.ToString());
				return;
			}
			int count = 0;
			foreach (object item in list)
			{
				Debug.Log("  " + item);
				count++;
			}
			Debug.Log("(" + count + " items)");
		}
	}
}
