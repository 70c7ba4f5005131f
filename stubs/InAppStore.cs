// Stand-in for the in-app store that ShopDemo buys from: it answers on a later frame, and it answers
// unpaid; only a test's own call sets paid.
using System;
using UnityEngine;

public static class InAppStore {
	public static bool paid;

	public static void Purchase (string productId, Action<bool> answer) {
		Engine.Print ("store: purchase " + productId + (paid ? " paid" : " unpaid"));
		bool result = paid;
		Engine.Later (() => answer (result));
	}
}
