// Stand-in for the rest of the Facebook SDK (Facebook.Unity) that src/Facebook/Unity and
// ShareFacebook use: Init initialises, and a share prints what is shared and reports it completed.
// Callbacks are Actions, since the SDK's FacebookDelegate lives in src/.
using System;
using UnityEngine;

namespace Facebook.Unity {
	public interface IResult {
		string Error { get; }

		bool Cancelled { get; }
	}

	public interface IShareResult : IResult {
	}

	public static class FB {
		class ShareResult : IShareResult {
			public string Error {
				get { return null; }
			}

			public bool Cancelled {
				get { return false; }
			}
		}

		public static bool IsInitialized { get; private set; }

		public static void Init (Action onInitComplete) {
			IsInitialized = true;
			Engine.Print ("facebook: initialised");
			onInitComplete ();
		}

		public static void ShareLink (Uri contentURL, string contentTitle = "", string contentDescription = "", Uri photoURL = null, Action<IShareResult> callback = null) {
			Engine.Print ("facebook: shared " + contentURL);
			callback?.Invoke (new ShareResult ());
		}
	}
}
