// Stand-in for the Unity engine's Android bridge (UnityEngine.AndroidJavaClass/Object): the
// game's activity answers as UnitySendMessage would, on the scene's script that has the method.
// getStatusNetWork -> sendstatusnetwork("1"), or "0" when the setting NETWORK_OFF is 1;
// getDevicePush -> senddevicepush(DEVICE_PUSH setting, default empty).
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public FieldType GetStatic<FieldType> (string fieldName) where FieldType : class
		{
			return new AndroidJavaObject () as FieldType;
		}

		public void Call (string methodName, params object[] args)
		{
			if (methodName == "getStatusNetWork")
				SendToScene ("sendstatusnetwork", Environment.GetEnvironmentVariable ("NETWORK_OFF") == "1" ? "0" : "1");
			else if (methodName == "getDevicePush")
				SendToScene ("senddevicepush", Environment.GetEnvironmentVariable ("DEVICE_PUSH") ?? string.Empty);
		}

		static void SendToScene (string method, string value)
		{
			foreach (MonoBehaviour b in Host.FindAll<MonoBehaviour> ())
				if (Host.CallByName (b, method, new object[] { value })) return;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) { }
	}
}
