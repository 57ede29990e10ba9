// Stand-in for the Unity Ads service (UnityEngine.Advertisements): no ads are fetched; showing one is written out.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static bool initialized;

		public static void Initialize(string gameId, bool testMode)
		{
			initialized = true;
			Engine.Say("Advertisement", "initialised for game " + gameId + (testMode ? " in test mode" : ""));
		}

		public static bool IsReady() => initialized;

		public static void Show() => Engine.Say("Advertisement", "shows a video ad");
	}
}
