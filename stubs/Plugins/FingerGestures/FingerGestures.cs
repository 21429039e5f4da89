// Stand-in for the FingerGestures input library (outside plug-in, not in the repository): the host's touches become tap, swipe and drag gestures, sent by the recognizers in the scene to their own objects.
using System.Collections.Generic;
using UnityEngine;

public enum GestureRecognitionState { Ready, Started, InProgress, Failed, Ended }

public class Gesture
{
	public GestureRecognitionState State;
	public Vector2 StartPosition;
	public Vector2 Position;
}

public class TapGesture : Gesture { }

public class SwipeGesture : Gesture
{
	public FingerGestures.SwipeDirection Direction;
	public Vector2 Move;
}

public class DragGesture : Gesture
{
	public Vector2 TotalMove;
}

// Decides whether a gesture may begin, from the fingers touching the screen.
public abstract class GestureRecognizerDelegate : MonoBehaviour
{
	public abstract bool CanBegin(Gesture gesture, FingerGestures.IFingerList touches);
}

// A recognizer sends its gesture as a message ("OnTap", "OnSwipe", "OnDrag") to its own object,
// once its Delegate (if set) lets the gesture begin.
public abstract class GestureRecognizer : MonoBehaviour
{
	public GestureRecognizerDelegate Delegate;

	internal bool Raise(Gesture gesture, string message, bool begins)
	{
		if (begins && Delegate != null)
		{
			FingerGestures.FingerList fingers = new FingerGestures.FingerList();
			fingers.Add(new FingerGestures.Finger { Position = gesture.StartPosition });
			if (!Delegate.CanBegin(gesture, fingers)) return false;
		}
		SendMessage(message, gesture, SendMessageOptions.DontRequireReceiver);
		return true;
	}
}

public class TapRecognizer : GestureRecognizer { }
public class SwipeRecognizer : GestureRecognizer { }
public class DragRecognizer : GestureRecognizer { }

public static class FingerGestures
{
	public enum SwipeDirection { None, Right, Left, Up, Down }

	public class Finger
	{
		public Vector2 Position;
	}

	public interface IFingerList
	{
		int Count { get; }
		Finger this[int index] { get; }
	}

	internal class FingerList : List<Finger>, IFingerList { }

	// Host entry: a tap at a screen position (pixels, origin bottom left).
	public static void HostTap(Vector2 position)
	{
		foreach (TapRecognizer r in Active<TapRecognizer>())
			r.Raise(new TapGesture { StartPosition = position, Position = position, State = GestureRecognitionState.Ended }, "OnTap", true);
	}

	// Host entry: a finger dragged from start by move pixels, reported in steps messages
	// (Started, InProgress..., Ended); a listener that sets the gesture's State to Ended stops it.
	public static void HostDrag(Vector2 start, Vector2 move, int steps)
	{
		foreach (DragRecognizer r in Active<DragRecognizer>())
		{
			DragGesture g = new DragGesture { StartPosition = start };
			for (int i = 1; i <= steps; i++)
			{
				g.State = i == steps ? GestureRecognitionState.Ended : i == 1 ? GestureRecognitionState.Started : GestureRecognitionState.InProgress;
				g.TotalMove = move * ((float)i / steps);
				g.Position = start + g.TotalMove;
				if (!r.Raise(g, "OnDrag", i == 1) || g.State == GestureRecognitionState.Ended) break;
			}
		}
	}

	// Host entry: a quick swipe from start; like a real finger it is first seen as a one-step drag,
	// then as a swipe. distance 0 means a quarter of the screen height.
	public static void HostSwipe(SwipeDirection direction, Vector2 start, float distance = 0f)
	{
		if (distance <= 0f) distance = Screen.height * 0.25f;
		Vector2 d = direction == SwipeDirection.Right ? new Vector2(1f, 0f) : direction == SwipeDirection.Left ? new Vector2(-1f, 0f)
			: direction == SwipeDirection.Up ? new Vector2(0f, 1f) : new Vector2(0f, -1f);
		HostDrag(start, d * distance, 1);
		foreach (SwipeRecognizer r in Active<SwipeRecognizer>())
			r.Raise(new SwipeGesture { StartPosition = start, Position = start + d * distance, Move = d * distance, Direction = direction, State = GestureRecognitionState.Ended }, "OnSwipe", true);
	}

	static List<T> Active<T>() where T : GestureRecognizer
	{
		List<T> list = new List<T>();
		foreach (Object o in Object.FindObjectsOfType(typeof(T)))
		{
			T r = (T)o;
			if (r.enabled && r.gameObject.activeInHierarchy) list.Add(r);
		}
		return list;
	}
}
