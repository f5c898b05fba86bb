/*
 * Routes copy and paste through NativeBridge.Call; Paste returns null if that call fails.
 */
using UnityEngine;

public class PasteboardUtils
{
	public static void Copy(string content)
	{
		NativeBridge.Call ("copyToPasteboard", content);
	}

	public static string Paste()
	{
		return NativeBridge.Call("pasteFromPasteboard", "");
	}
}
