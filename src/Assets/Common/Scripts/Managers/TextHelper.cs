/*
 * Static pass-through that writes text to and reads text from the clipboard through UniClipboard.
 */
using UnityEngine;

public class TextHelper
{
	public static void CopyToPasteboard(string text)
	{
		UniClipboard.SetText(text);
    }

    public static string GetTextFromPasteboard()
    {
        return UniClipboard.GetText();
    }
}
