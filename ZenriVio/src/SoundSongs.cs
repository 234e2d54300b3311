/*
 * Plays short fixed tunes on the console speaker. Play maps a keyword to one tune method, and each
 * tune is a hard-coded run of Console.Beep calls whose pitches come from
 * SoundFunctions.LookupSound by note name and whose durations are in milliseconds, with
 * Thread.Sleep supplying rests. Each call blocks the calling thread until the last note ends. A
 * note name missing from SoundVariables.soundsList yields -1, which Console.Beep rejects with
 * ArgumentOutOfRangeException, so the list has to be loaded before any tune plays.
 */
using System;
using System.Threading;

namespace ZenriVio
{
    static public class SoundSongs
    {
        static public void Play(string keyword)
        {
            // Matching is exact and case-sensitive: "Adagio" with a capital A, an empty string or
            // null all fall to the default and play Bip.
            switch (keyword)
            {
                case "bip":
                    Bip();
                    break;
                case "beep":
                    Beep();
                    break;
                case "waving":
                    Waving();
                    break;
                case "heyyy":
                    Heyyy();
                    break;
                case "hatdance":
                    HatDance();
                    break;
                case "ouch":
                    Ouch();
                    break;
                case "ouches":
                    Ouches();
                    break;
                case "adagio":
                    Adagio();
                    break;
                case "anthem":
                    Anthem();
                    break;
                case "mair":
                    Mair();
                    break;
                default:
                    Bip();
                    break;
            }
        }
        /// <summary>
        /// A single 100 ms C6 tone, also the fallback for Play.
        /// </summary>
        static public void Bip()
        {
            Console.Beep(SoundFunctions.LookupSound("C6"), 100);
        }
        /// <summary>
        /// A single 400 ms C4 tone, four times as long as Bip and two octaves lower.
        /// </summary>
        static public void Beep()
        {
            Console.Beep(SoundFunctions.LookupSound("C4"), 400);
        }
        static public void Waving()
        {
            // 800 ms: up a fourth from C5 to F5, then a longer E5.
            Console.Beep(SoundFunctions.LookupSound("C5"), 200);
            Console.Beep(SoundFunctions.LookupSound("F5"), 200);
            Console.Beep(SoundFunctions.LookupSound("E5"), 400);
        }
        /// <summary>
        /// The same figure as Waving one octave higher; WavingLow below is one octave lower.
        /// </summary>
        static public void WavingHigh()
        {
            Console.Beep(SoundFunctions.LookupSound("C6"), 200);
            Console.Beep(SoundFunctions.LookupSound("F6"), 200);
            Console.Beep(SoundFunctions.LookupSound("E6"), 400);
        }
        static public void WavingLow()
        {
            Console.Beep(SoundFunctions.LookupSound("C4"), 200);
            Console.Beep(SoundFunctions.LookupSound("F4"), 200);
            Console.Beep(SoundFunctions.LookupSound("E4"), 400);
        }
        static public void Heyyy()
        {
            Console.Beep(SoundFunctions.LookupSound("E4"), 200);
            // Symbols are compared exactly, so A♯4 must appear in soundsList with this same sharp
            // sign, as Symbol or AltSymbol; 1000 ms in all.
            Console.Beep(SoundFunctions.LookupSound("A♯4"), 200);
            Console.Beep(SoundFunctions.LookupSound("D4"), 200);
            Console.Beep(SoundFunctions.LookupSound("E4"), 400);
        }
        /// <summary>
        /// About 3350 ms: 2950 ms of tones plus four 100 ms rests.
        /// </summary>
        static public void HatDance()
        {
            Console.Beep(SoundFunctions.LookupSound("C4"), 150);
            Console.Beep(SoundFunctions.LookupSound("F4"), 200);
            // Console.Beep plays the next tone as soon as the last one ends, so silent gaps come
            // only from these sleeps.
            Thread.Sleep(100);
            Console.Beep(SoundFunctions.LookupSound("C4"), 150);
            Console.Beep(SoundFunctions.LookupSound("F4"), 200);
            Thread.Sleep(100);
            Console.Beep(SoundFunctions.LookupSound("C4"), 150);
            Console.Beep(SoundFunctions.LookupSound("F4"), 800);
            Thread.Sleep(100);

            Console.Beep(SoundFunctions.LookupSound("C4"), 150);
            Console.Beep(SoundFunctions.LookupSound("F4"), 150);
            Console.Beep(SoundFunctions.LookupSound("G4"), 150);
            Console.Beep(SoundFunctions.LookupSound("F4"), 150);
            Console.Beep(SoundFunctions.LookupSound("E4"), 150);
            Thread.Sleep(100);
            Console.Beep(SoundFunctions.LookupSound("F4"), 150);
            Console.Beep(SoundFunctions.LookupSound("G4"), 400);

        }
        /// <summary>
        /// 600 ms: C5, A4, C5 at 200 ms each.
        /// </summary>
        static public void Ouch()
        {
            Console.Beep(SoundFunctions.LookupSound("C5"), 200);
            Console.Beep(SoundFunctions.LookupSound("A4"), 200);
            Console.Beep(SoundFunctions.LookupSound("C5"), 200);
        }
        /// <summary>
        /// The Ouch figure three times with 200 ms rests between: 3 × 600 + 2 × 200 = 2200 ms.
        /// </summary>
        static public void Ouches()
        {
            Console.Beep(SoundFunctions.LookupSound("C5"), 200);
            Console.Beep(SoundFunctions.LookupSound("A4"), 200);
            Console.Beep(SoundFunctions.LookupSound("C5"), 200); 
            Thread.Sleep(200);
            Console.Beep(SoundFunctions.LookupSound("C5"), 200);
            Console.Beep(SoundFunctions.LookupSound("A4"), 200);
            Console.Beep(SoundFunctions.LookupSound("C5"), 200);
            Thread.Sleep(200);
            Console.Beep(SoundFunctions.LookupSound("C5"), 200);
            Console.Beep(SoundFunctions.LookupSound("A4"), 200);
            Console.Beep(SoundFunctions.LookupSound("C5"), 200);
        }
        /// <summary>
        /// 5200 ms in all: 4800 ms of tones and one 400 ms rest after the held B3.
        /// </summary>
        public static void Adagio()
        {
            Console.Beep(SoundFunctions.LookupSound("E3"), 400);
            Console.Beep(SoundFunctions.LookupSound("G3"), 400);
            Console.Beep(SoundFunctions.LookupSound("A3"), 400);
            Console.Beep(SoundFunctions.LookupSound("B3"), 800);
            Thread.Sleep(400);
            Console.Beep(SoundFunctions.LookupSound("B3"), 400);
            Console.Beep(SoundFunctions.LookupSound("C4"), 400);
            Console.Beep(SoundFunctions.LookupSound("A3"), 400);
            Console.Beep(SoundFunctions.LookupSound("B3"), 400);
            Console.Beep(SoundFunctions.LookupSound("G3"), 400);
            Console.Beep(SoundFunctions.LookupSound("A3"), 800);
        }
        /// <summary>
        /// Twelve notes totalling 3200 ms with no rests; F♯4 relies on the same exact symbol match
        /// as A♯4 in Heyyy.
        /// </summary>
        public static void Anthem()
        {
            Console.Beep(SoundFunctions.LookupSound("G4"), 200);
            Console.Beep(SoundFunctions.LookupSound("E4"), 200);
            Console.Beep(SoundFunctions.LookupSound("C4"), 400);
            Console.Beep(SoundFunctions.LookupSound("E4"), 200);
            Console.Beep(SoundFunctions.LookupSound("G4"), 200);
            Console.Beep(SoundFunctions.LookupSound("C5"), 400);
            Console.Beep(SoundFunctions.LookupSound("E5"), 200);
            Console.Beep(SoundFunctions.LookupSound("D5"), 200);
            Console.Beep(SoundFunctions.LookupSound("C5"), 400);
            Console.Beep(SoundFunctions.LookupSound("E4"), 200);
            Console.Beep(SoundFunctions.LookupSound("F♯4"), 200);
            Console.Beep(SoundFunctions.LookupSound("G4"), 400);
        }
        /// <summary>
        /// Fifteen notes, 4400 ms, no rests.
        /// </summary>
        public static void Mair()
        {
            Console.Beep(SoundFunctions.LookupSound("G4"), 400);
            Console.Beep(SoundFunctions.LookupSound("F4"), 200);
            Console.Beep(SoundFunctions.LookupSound("E4"), 200);
            Console.Beep(SoundFunctions.LookupSound("C4"), 400);
            Console.Beep(SoundFunctions.LookupSound("G4"), 400);
            Console.Beep(SoundFunctions.LookupSound("F4"), 200);
            Console.Beep(SoundFunctions.LookupSound("E4"), 200);
            Console.Beep(SoundFunctions.LookupSound("C4"), 400);
            Console.Beep(SoundFunctions.LookupSound("A4"), 400);
            Console.Beep(SoundFunctions.LookupSound("B4"), 200);
            Console.Beep(SoundFunctions.LookupSound("C5"), 200);
            Console.Beep(SoundFunctions.LookupSound("D5"), 400);
            Console.Beep(SoundFunctions.LookupSound("B4"), 200);
            Console.Beep(SoundFunctions.LookupSound("A4"), 200);
            Console.Beep(SoundFunctions.LookupSound("G4"), 400);
        }
    }
}
