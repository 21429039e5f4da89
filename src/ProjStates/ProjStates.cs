/*
 * Flight states of a projectile, each acting on the Projectile component of the object it is
 * given. Launch sets the target, and Flying ends on arrival or when the lifetime runs out. Explose
 * hands straight back to Idle, and Idle hides the object.
 */
using UnityEngine;
using BaseStates;

namespace ProjStates
{
	public class Idle : BaseState
	{
		public override string GetName()
		{
			return "Idle";
		}
		
		
		public override void Enter(GameObject obj)
		{
			// Desactivate projectile
			obj.SetActive(false);
		}
		
		
		public override void Update(GameObject obj)
		{
			
		}
		
		
		public override void Exit(GameObject obj)
		{
		}
	}
	
	public class Launch : BaseState
	{
		private Projectile m_projectile;
		
		public override string GetName()
		{
			return "Launch";
		}
		
		
		public override void Enter(GameObject obj)
		{
			m_projectile = obj.GetComponent<Projectile>();

			// Resetting to zero makes each flight start from the parent's origin. The target is
			// direction times range, so (0,1,0) times 5 gives (0,5,0).
			m_projectile.SideOffset = Vector3.zero;

			m_projectile.TargetSideOffset = m_projectile.SideOffset + (m_projectile.Direction * m_projectile.Range);
		}
		
		
		public override void Update(GameObject obj)
		{
			// Flying is requested on the first update, so Launch lasts a single update.
			m_projectile.SetNextState("Flying");
		}
		
		
		public override void Exit(GameObject obj)
		{
		}
	}
	
	public class Flying : BaseState
	{
		private Projectile m_projectile;
		
		private float m_fTimer;
		
		public override string GetName()
		{
			return "Flying";
		}
		
		
		public override void Enter(GameObject obj)
		{
			m_projectile = obj.GetComponent<Projectile>();
			
			m_fTimer = 0.0f;
		}
		
		
		public override void Update(GameObject obj)
		{
			m_fTimer += Time.deltaTime;
			
			float dist = Vector3.Distance(m_projectile.SideOffset, m_projectile.TargetSideOffset);
			
			// A lifetime of -1 means there is no time limit, and the flight ends only when the
			// offset is within 0.05 of the target. Any other value ends the flight after that many
			// seconds, even if the target was not reached.
			if(m_projectile.m_LifeTime == -1.0f)
			{
				if(dist < 0.05f)
				{
					m_projectile.SetNextState("Explose");
				}
			}
			else if(m_fTimer >= m_projectile.m_LifeTime)
			{
				m_projectile.SetNextState("Explose");
			}
			
		}
		
		
		public override void Exit(GameObject obj)
		{
		}
	}
	
	public class Explose : BaseState
	{
		private Projectile m_projectile;
		
		public override string GetName()
		{
			return "Explose";
		}
		
		
		public override void Enter(GameObject obj)
		{
			m_projectile = obj.GetComponent<Projectile>();
		}
		
		
		public override void Update(GameObject obj)
		{
			// Explose lasts one update before the machine returns to Idle.
			m_projectile.SetNextState("Idle");
		}
		
		
		public override void Exit(GameObject obj)
		{
		}
	}
}
