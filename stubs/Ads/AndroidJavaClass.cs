// Stand-in for Unity's Android bridge AndroidJavaClass (used by the ads code): a Java class whose static members only log their use.
namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
