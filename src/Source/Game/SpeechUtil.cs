using System;

namespace Game
{
    class SpeechUtil
    {
        static readonly Random random = new Random();

        //A line of chatter from a settlement's people
        public static string GetSpeech()
        {
            return ProgramState.text.GetNpcChatter(random.Next(ProgramState.text.npcChatter.Count));
        }
    }
}
