// Stand-in for the Unity engine's device side (SystemInfo, iPhoneGeneration, SleepTimeout, Android JNI): a well-equipped Android device, no Java.
using System;

namespace UnityEngine
{
	public enum DeviceType { Handheld = 1 }

	public sealed partial class SystemInfo
	{
		public static int systemMemorySize { get { return 2048; } }
		public static string deviceModel { get { return "Stand-in Android device"; } }
		public static string deviceName { get { return "stand-in"; } }
		public static DeviceType deviceType { get { return DeviceType.Handheld; } }
	}

	public enum iPhoneGeneration { Unknown }

	public sealed partial class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public partial class AndroidJavaClass
	{
		public AndroidJavaClass(string className) { }
		public IntPtr GetRawClass() { return IntPtr.Zero; }
		/// <summary>
		/// Calls no Java here and gives default(T), unlike Unity, which invokes the static Java
		/// method.
		/// </summary>
		public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
	}

	public sealed partial class AndroidJNI
	{
		public static int AttachCurrentThread() { return 0; }
		public static IntPtr GetStaticFieldID(IntPtr clazz, string name, string sig) { return IntPtr.Zero; }
		public static int GetStaticIntField(IntPtr clazz, IntPtr fieldID) { return 0; }
	}
}
