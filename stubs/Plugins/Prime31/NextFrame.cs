// Stand-in for the Prime31 plug-ins' native-to-script callback path (outside plug-in, not in the repository): a hidden object that raises their answers on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	internal class NextFrame : MonoBehaviour
	{
		static NextFrame runner;
		static List<Action> pending = new List<Action>();

		public static void Run(Action answer)
		{
			if (runner == null)
			{
				GameObject go = new GameObject("prime31");
				DontDestroyOnLoad(go);
				runner = go.AddComponent<NextFrame>();
			}
			pending.Add(answer);
		}

		void Update()
		{
			if (pending.Count == 0)
				return;
			Action[] due = pending.ToArray();
			pending.Clear();
			foreach (Action answer in due)
			{
				try { answer(); }
				catch (Exception e) { Debug.LogError(e.ToString()); }
			}
		}
	}
}
