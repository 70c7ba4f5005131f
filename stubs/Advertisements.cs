// Stand-in for the rewarded video service (UnityEngine.Advertisements): a video is always ready;
// showing it prints and reports a finished view.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		public static bool IsReady (string placementId) {
			return true;
		}

		public static void Show (string placementId, ShowOptions options) {
			Engine.Print ("ad: video " + placementId);
			options.resultCallback (ShowResult.Finished);
		}
	}
}
