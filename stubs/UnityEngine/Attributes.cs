// Stand-in for the Unity engine's script attributes: markers only (SerializeField is read by Instantiate).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed partial class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed partial class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed partial class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed partial class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed partial class RequireComponent : Attribute
	{
		/// <summary>
		/// The required type is discarded, unlike Unity's attribute, which keeps it.
		/// </summary>
		public RequireComponent(Type requiredComponent) { }
	}
}
