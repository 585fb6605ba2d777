// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad network. Show writes the zone to the
// output and answers Finished, as when the viewer watches the ad to the end.
namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public bool pause;
		public System.Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		static bool initialized;

		public static bool isSupported { get { return true; } }
		public static bool allowPrecache { get; set; }

		public static void Initialize (string appId, bool testMode) {
			initialized = true;
			Debug.Log("Advertisement.Initialize: " + appId);
		}

		public static bool isReady (string zoneId) {
			return initialized;
		}

		public static void Show (string zoneId, ShowOptions options) {
			Debug.Log("Advertisement.Show: " + zoneId);
			if (options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}
