/*
 * Callback contract for input gestures; swipe, tap and drag also pass the GameObject where the
 * gesture began.
 */
using UnityEngine;

namespace com.sellaria
{
	public interface IInputListener
	{
		void OnSwipe(SwipeGesture gesture,GameObject startSwipe);
		void OnTap(TapGesture gesture, GameObject startTap);
		void OnTilt(Vector3 vTilt);
		void OnDrag(DragGesture gesture, Vector2 vNormalizedDistance, GameObject startDrag);
	}

}
