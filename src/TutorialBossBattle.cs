/*
 * Drives the boss-battle tutorial messages and reacts to player gestures. PlayMsg shows a message
 * object and plays its Animation forward, naming OnFinished on this object as the callback for
 * when it ends. It also registers the swipe area widget and turns on area gestures. OnFinished
 * then hides FightMsg and plays IntroMsg. Start registers this object with the InputManager so the
 * gesture callbacks reach it. A rightward swipe that starts under a slider-type UICutlassElement
 * hides SwipeMsg and clears ShowTutorial.
 */
using UnityEngine;
using com.sellaria;

public class TutorialBossBattle : MonoSingleton<TutorialBossBattle>, IInputListener
{
    // Prefab references
    public GameObject FightMsg;
    public GameObject IntroMsg;
    public GameObject AttackMsg;
    public GameObject DefendMsg;
    public GameObject TapMsg;
    public GameObject TapMsg2;
    public GameObject SwipeMsg;
    public UIWidget SwipeBase;
    public bool ShowTutorial=true;

    // Main Code
    void Start ()
    {
		// Without this registration the InputManager never calls OnSwipe, OnTap, OnTilt or OnDrag
		// on this object.
		MonoSingleton<InputManager>.Instance.AddListener(this);
    }

    public void PlayMsg(GameObject msg)
    {
        msg.SetActive(true);
		
		ActiveAnimation activeAnim = ActiveAnimation.Play(msg.GetComponent<Animation>(), AnimationOrTween.Direction.Forward);
		// The callback is given by method name, so renaming OnFinished breaks the handoff from
		// FightMsg to IntroMsg.
		activeAnim.callWhenFinished = "OnFinished";
		activeAnim.eventReceiver = this.gameObject;
		
        // The area widget is registered only when one is assigned, but area gestures are enabled
        // either way.
        if(SwipeBase)
            InputManager.Instance.AddAreaGestureWidget(SwipeBase);

		InputManager.Instance.EnableAreaGesture(true);
    }


    // Message Callbacks
    public void OnFinished()
    {
        FightMsg.SetActive(false);
        IntroMsg.SetActive(true);
        
		ActiveAnimation.Play(IntroMsg.GetComponent<Animation>(), AnimationOrTween.Direction.Forward);
    }

    public void OnSwipe( SwipeGesture gesture, GameObject startSwipe)
    {
        if(gesture.Direction == FingerGestures.SwipeDirection.Right)
        {
            if(startSwipe != null)
            {
                // The UICutlassElement is looked up on the direct parent of the swiped object, not
                // on the object itself.
                GameObject grandParent = startSwipe.transform.parent.gameObject;
                UICutlassElement cutlassElement = grandParent.GetComponent<UICutlassElement>();
                // A swipe that starts on any other element type, or on no element, leaves the
                // tutorial showing.
                if(cutlassElement != null && cutlassElement.m_Type == UICutlassElement.EElementType.eSlider)
                {
                    SwipeMsg.SetActive(false);
                    ShowTutorial = false;
                }
            }
        }
    }

	public void 	OnTap( TapGesture gesture, GameObject startTap )
	{
		
	}
	
	public void	OnTilt( Vector3 vTilt )
	{
		
	}
	
	public void	OnDrag( DragGesture gesture, Vector2 vNormalizedDistance, GameObject startDrag )
	{
		
	}
}
