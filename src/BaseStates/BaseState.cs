/*
 * Base for named states whose enter, update and exit hooks each receive the GameObject they act
 * on.
 */
using UnityEngine;

namespace BaseStates {
		public abstract class BaseState
		{
			public abstract string GetName();
			public virtual void Enter(GameObject obj) {}
			public virtual void Update(GameObject obj) {}
			public virtual void Exit(GameObject obj) {}
		}
}
