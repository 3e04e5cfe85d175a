// Stand-in for the Chartboost ads plug-in's CBBinding: init only logs the call.
using UnityEngine;

namespace Chartboost
{
	public static class CBBinding
	{
		public static void init()
		{
			Debug.Log("Chartboost init");
		}
	}
}
