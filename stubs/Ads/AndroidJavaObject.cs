// Stand-in for Unity's Android bridge AndroidJavaObject (used by the ads code): every call only logs itself.
namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			Debug.Log(GetType().Name + " " + className + Describe(args));
		}

		public void Call(string methodName, params object[] args)
		{
			Debug.Log(GetType().Name + " " + className + "." + methodName + Describe(args));
		}

		/// <summary>
		/// An AndroidJavaObject field gives a new stand-in object; any other type its default.
		/// </summary>
		public FieldType GetStatic<FieldType>(string fieldName)
		{
			Debug.Log(GetType().Name + " " + className + " get static " + fieldName);
			if (typeof(FieldType) == typeof(AndroidJavaObject))
				return (FieldType)(object)new AndroidJavaObject(className + "." + fieldName);
			return default(FieldType);
		}

		static string Describe(object[] args)
		{
			if (args == null || args.Length == 0)
				return "()";
			string[] parts = new string[args.Length];
			for (int i = 0; i < args.Length; i++)
				parts[i] = args[i] == null ? "null" : args[i].ToString();
			return "(" + string.Join(", ", parts) + ")";
		}
	}
}
