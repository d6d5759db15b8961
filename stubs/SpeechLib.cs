// Stand-in for the speech engine (SpeechLib). It makes no sound: each Speak call writes one line
// to standard output, "SPEAK: <text>", or "SPEAK STOP" for the empty text that purges the voice.
using System;

namespace SpeechLib
{
	[Flags]
	public enum SpeechVoiceSpeakFlags
	{
		SVSFlagsAsync = 1,
		SVSFPurgeBeforeSpeak = 2,
		SVSFIsNotXML = 4
	}

	public interface SpVoice
	{
		int Speak(string Text, SpeechVoiceSpeakFlags Flags);
	}

	public class SpVoiceClass : SpVoice
	{
		public int Speak(string Text, SpeechVoiceSpeakFlags Flags)
		{
			if (string.IsNullOrEmpty(Text))
				Console.WriteLine("SPEAK STOP");
			else
				Console.WriteLine("SPEAK: " + Text.Replace("\r", "").Replace('\n', ' '));
			return 0;
		}
	}
}
