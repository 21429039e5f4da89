// Stand-in for the FingerGestures input library (outside plug-in, not in the repository): the host's touches become tap, swipe and drag gestures, sent by the recognizers in the scene to their own objects.
using System.Collections.Generic;
using UnityEngine;

public enum GestureRecognitionState { Ended }

public class Gesture
{
	public GestureRecognitionState State;
	public Vector2 StartPosition;
}

public class TapGesture : Gesture { }

public class SwipeGesture : Gesture
{
	public FingerGestures.SwipeDirection Direction;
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

	internal void Raise(Gesture gesture, string message)
	{
		if (Delegate != null)
		{
			FingerGestures.FingerList fingers = new FingerGestures.FingerList();
			fingers.Add(new FingerGestures.Finger { Position = gesture.StartPosition });
			if (!Delegate.CanBegin(gesture, fingers)) return;
		}
		SendMessage(message, gesture, SendMessageOptions.DontRequireReceiver);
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
			r.Raise(new TapGesture { StartPosition = position, State = GestureRecognitionState.Ended }, "OnTap");
	}

	// Host entry: a quick swipe from start; like a real finger it is first seen as a drag (one
	// message, already ended), then as a swipe, a quarter of the screen height long.
	public static void HostSwipe(SwipeDirection direction, Vector2 start)
	{
		float distance = Screen.height * 0.25f;
		Vector2 d = direction == SwipeDirection.Right ? new Vector2(1f, 0f) : direction == SwipeDirection.Left ? new Vector2(-1f, 0f)
			: direction == SwipeDirection.Up ? new Vector2(0f, 1f) : new Vector2(0f, -1f);
		foreach (DragRecognizer r in Active<DragRecognizer>())
			r.Raise(new DragGesture { StartPosition = start, TotalMove = d * distance, State = GestureRecognitionState.Ended }, "OnDrag");
		foreach (SwipeRecognizer r in Active<SwipeRecognizer>())
			r.Raise(new SwipeGesture { StartPosition = start, Direction = direction, State = GestureRecognitionState.Ended }, "OnSwipe");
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
