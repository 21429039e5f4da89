/*
 * Input hub singleton. Each frame it turns accelerometer tilt into a scaled direction for
 * registered listeners, and it relays tap, swipe and drag gestures to them together with the start
 * object recorded by the area gesture delegate. Input can be suspended for a set real time, during
 * which tilt is skipped until the timeout passes. The delegate is taken from a child object in
 * Start, so the area methods need that child.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Timers;
using System.Collections.Generic;


namespace com.sellaria
{
	public class InputManager : MonoSingleton<InputManager>
	{
		public GUIText m_DebugGui;
		
		private List<IInputListener> m_oListeners;
		
		private AreaGestureRecognizerDelegate m_AreaGestureDelegate;
		
		//Input Tilt
		private float m_fTiltSpeedUp = 500f;
		public float TiltSensibilityMinLimit = 0.2f;		
		public float TiltSensibilityMaxLimit = 1f;
		
		//Input
		public Vector2 TiltMagnification = new Vector2( 0.5f, 0.5f );
		public Vector2 FingerMovementMagnification = new Vector2( 3f, 3f );
		public float DragDegreesThreshold = 40f;
		
		//Input Disabled
		private float m_fDisabledTimeout;
		private bool m_bInputDisabled;
		
		public bool useTiltForRun = true;
		
		public float MinRunTiltSensitivity = 1.0f;
		public float MaxRunTiltSensitivity = 8.0f;
		public float RunTiltDeadZone = 0.05f;
		
		
		
		public bool IsInputDisabled
		{
			get
			{
				return m_bInputDisabled;
			}
		}
		
		/// <summary>
		/// Uses real time, so the timeout runs out even when Time.timeScale is zero. A second call
		/// replaces the earlier timeout.
		/// </summary>
		public void DisableInput(float fTimer)
		{
			m_fDisabledTimeout = Time.realtimeSinceStartup + fTimer;
			m_bInputDisabled = true;
		}
		
		
		private void CheckDisabled()
		{
			if(Time.realtimeSinceStartup >= m_fDisabledTimeout)
			{
				m_bInputDisabled = false;
				m_fDisabledTimeout = 0;
			}
		}

		public void Start()
		{
			Debug.Log("InputManager::Start");
			m_AreaGestureDelegate = GetComponentInChildren<AreaGestureRecognizerDelegate>();
			
			// Get pref value
			useTiltForRun = ( SaveGameManager.Instance.PlayerSlot.UseTiltForRun == 1 );
			
			m_bInputDisabled = false;
		}
		
		public void Awake()
		{
			// The list is created in Awake, so listeners added from other objects' Start find it
			// ready.
			m_oListeners = new List<IInputListener>();
		}
		
		
		public void Update()
		{
			// While disabled, tilt is not sent and the timeout is checked only in this branch.
			// Gestures are relayed either way.
			if(!IsInputDisabled)
				UpdateTilt();
			else
				CheckDisabled();
		}
		
		public void AddListener(IInputListener oListener)
		{
			if( oListener != null )
			{
				m_oListeners.Add(oListener);
			}
		}
		
		public void RemoveListener(IInputListener oListener)
		{
			m_oListeners.Remove(oListener);
		}
		
		
		public void EnableAreaGesture(bool bValue)
		{
			m_AreaGestureDelegate.Enabled = bValue;
		}
		
		public void AddAreaGestureWidget(UIWidget widget)
		{
			
			m_AreaGestureDelegate.AddWidget(widget);
		}
		
		public void RemoveAreaGestureWidget(UIWidget widget)
		{
			m_AreaGestureDelegate.RemoveWidget(widget);
		}
		
		public GameObject GetAreaGestureStartObject()
		{
			return m_AreaGestureDelegate.StartObject;
		}
		
		void OnTap( TapGesture gesture )
		{
			foreach( IInputListener oListener in m_oListeners ){
				oListener.OnTap(gesture, GetAreaGestureStartObject());
			}
		}


		
		void OnSwipe(SwipeGesture gesture)
		{
			foreach( IInputListener oListener in m_oListeners )
			{
				oListener.OnSwipe(gesture, GetAreaGestureStartObject());
				
			}
		}

		void OnDrag(DragGesture gesture)
		{	
				
			Vector2 DragValue;
			DragValue = new Vector2();
			// Drag is made relative to screen size: a 270-pixel move on a 1080-wide screen with
			// magnification 3 gives 0.75.
			DragValue.x = gesture.TotalMove.x  / Screen.width * FingerMovementMagnification.x;
			DragValue.y = gesture.TotalMove.y  / Screen.height * FingerMovementMagnification.y;
			
			foreach( IInputListener oListener in m_oListeners )
			{
		 		oListener.OnDrag(gesture, DragValue, GetAreaGestureStartObject());
			}
		}
		
		void UpdateTilt()
		{
			Vector3 dir = Vector3.zero;
			dir.x = Input.acceleration.x * Time.deltaTime;
			dir.y = Input.acceleration.y * Time.deltaTime;
			dir.z = Input.acceleration.z * Time.deltaTime;
			
			// Tilt is sent only when raw x or y lies strictly between the min and max limits: x
			// 0.5 passes, while x 0.1 or 1.2 alone does not. On a pass, x and y are scaled by
			// magnification times 500, while z stays scaled only by frame time.
			if( ( UnityEngine.Mathf.Abs( Input.acceleration.x ) > TiltSensibilityMinLimit && UnityEngine.Mathf.Abs(Input.acceleration.x) < TiltSensibilityMaxLimit ) ||
				( UnityEngine.Mathf.Abs( Input.acceleration.y ) > TiltSensibilityMinLimit && UnityEngine.Mathf.Abs(Input.acceleration.y) < TiltSensibilityMaxLimit ) )
			{
				dir.x *= TiltMagnification.x * m_fTiltSpeedUp;
				dir.y *= TiltMagnification.y * m_fTiltSpeedUp;
				
				if(SaveGameManager.Instance.PlayerSlot.InvertedYAxis == 1) dir.y *= -1;
				
				foreach( IInputListener oListener in m_oListeners )
				{
					oListener.OnTilt(dir);
				}
			}
		}
		
	}
}
