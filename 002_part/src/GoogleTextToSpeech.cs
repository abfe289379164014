using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;

public class GoogleTextToSpeech : MonoBehaviour {

	public static string words = "hi";

	IEnumerator Start () {
		// Each run of whitespace becomes one space and the text is escaped (a space as %20), so the
		// spoken text can sit in the query string.
		Regex rgx = new Regex("\\s+");
	    string result = System.Uri.EscapeDataString(rgx.Replace(words, " "));
		string url = "http://translate.google.com/translate_tts?tl=en&q=" + result ;
		WWW www = new WWW (url);
		yield return www;
		
        audio.clip = www.GetAudioClip(false, false, AudioType.MPEG);
        audio.Play(); // Start playing the sound
	}
}
