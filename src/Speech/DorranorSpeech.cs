/*
 * Speaks text through a Speech API SpVoice. Every request is asynchronous, is treated as plain
 * text, and purges any speech still queued. Callers pass a reference object, so stop(object)
 * silences speech only if that same object made the last request. An optional prefix is put in
 * front of non-empty text.
 */
using SpeechLib;

// Uses the Microsoft API voice objects and settings
// to speak text.
//
namespace OutlookOutloud.Speech
{
	public class DorranorSpeech
	{
		public DorranorSpeech(string aPleaseRegisterString)
		{
			pleaseRegisterString = aPleaseRegisterString;
		}
	
		public void testSpeech ()
		{
			voice.Speak("Testing speech is working", spFlags);
		}
		
		public void speakNoRegisterString(string aStringToSpeak, object aReferenceObject)
		{
			lastObject = aReferenceObject;
			lastString = aStringToSpeak;
			voice.Speak(aStringToSpeak, spFlags);
		}	
		
		public void speak(string aStringToSpeak, object aReferenceObject)
		{
			string newString = aStringToSpeak;
			// Empty strings get no prefix.
			if (pleaseRegisterString != null && newString.Length > 0)
				newString = pleaseRegisterString + newString;
			newString = newString.Replace("Talravo", "Ekandoo");
			speakNoRegisterString(newString, aReferenceObject);
		}	
		
		public void stop(object aReferenceObject)
		{
			if (lastObject == aReferenceObject)
				stop();
		}
		
		public void stop()
		{
			// Speaking an empty string with the purge flag cancels current speech.
			voice.Speak("", spFlags);
		}	
		
		public void setRegisterString(string aString)
		{
			pleaseRegisterString  = aString;
		}		
		
		private DorranorVoice 	voice = new DorranorVoice();
		private string	 	spFlags = "";
		private string	 	lastString = "";
		/// <summary>
		/// A fresh object matches no caller until speak has been called.
		/// </summary>
		private object	 	lastObject = new object();
		private string		pleaseRegisterString = null;
	}

	class DorranorVoice 
	{
	
		public void Speak(string aString, string anEmptyString)
		{
			SpeechVoiceSpeakFlags flags = 
				SpeechVoiceSpeakFlags.SVSFlagsAsync  |
				SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak|
				SpeechVoiceSpeakFlags.SVSFIsNotXML;
			voice.Speak(aString, flags);
		}
		
		private SpVoice voice = new SpVoiceClass();
		
	}

}
