// Stand-in for Unity's Android bridge and the game's Android activity (the device), not a rebuild of
// them: the activity answers the four calls the scripts make. getWelletec8Info gives the JSON in
// WELLETEC8_INFO, else "{}"; getUID gives no id; doShare and showPrivacy print what they were asked.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public T Call<T>(string methodName, params object[] args)
		{
			if (methodName == "getWelletec8Info") return (T)(object)(Environment.GetEnvironmentVariable("WELLETEC8_INFO") ?? "{}");
			return (T)(object)string.Empty;
		}
		public void Call(string methodName, params object[] args)
		{
			Debug.Log("activity " + methodName + "(" + string.Join(", ", args) + ")");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() { return new T(); }
	}
}
