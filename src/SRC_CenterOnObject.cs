/*
 * On click, springs the draggable panel so that this object ends up at the panel's local origin.
 */
using UnityEngine;

public class SRC_CenterOnObject : MonoBehaviour 
{

	public UIDraggablePanel dragPanel;
	
	void OnClick () 
	{
		// The world position is converted into panel space; negating it moves the panel by that
		// offset, with spring strength 8.
		Vector3 targetLocalPos = dragPanel.gameObject.transform.worldToLocalMatrix.MultiplyPoint3x4(this.gameObject.transform.position);

		SpringPanel.Begin(dragPanel.gameObject, -targetLocalPos, 8f);
	}
}
