/*
 * Translates note symbols into integer frequencies by a linear search of
 * SoundVariables.soundsList, matching Symbol or AltSymbol exactly.
 */
using System.Collections.Generic;

namespace ZenriVio
{
    static public class SoundFunctions
    {
        static public int LookupSound(string note)
        {
            for (int i = 0; i < SoundVariables.soundsList.Count; i++)
            {
                // The first entry matching either symbol wins, and the cast truncates, so a
                // Frequency of 261.63 would give 261; -1 means no entry matched.
                if ((note == SoundVariables.soundsList[i].Symbol) || (note == SoundVariables.soundsList[i].AltSymbol))
                    return (int)SoundVariables.soundsList[i].Frequency;
            }
            return -1;
        }

        static public void LookupSong(List<(string, int)> notes, ref List<(int, int)> song)
        {
            for (int i = 0; i < notes.Count; i++)
            {
                // An empty symbol is a rest, stored as frequency -1 with its duration.
                if (notes[i].Item1 == "")
                {
                    song.Add((-1, notes[i].Item2));
                    continue;
                }

                // A symbol not in soundsList adds nothing, so song can come out shorter than
                // notes; results are appended to whatever song already holds.
                for (int j = 0; j < SoundVariables.soundsList.Count; j++)
                {
                    if ((notes[i].Item1 == SoundVariables.soundsList[j].Symbol) ||
                        (notes[i].Item1 == SoundVariables.soundsList[j].AltSymbol))
                    {
                        song.Add(((int)SoundVariables.soundsList[j].Frequency, notes[i].Item2));
                        break;
                    }
                }
            }
        }
    }
}
