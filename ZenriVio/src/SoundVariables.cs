/*
 * Holds a fixed table of musical pitches from C-1 up to B10. Each entry gives the pitch's MIDI
 * number, display name, sharp and flat spellings, and frequency. The one static list is built when
 * the class is first used and is then shared by every caller. The nested model type only holds
 * properties with defaults, so all the data lives in the list's initializer. Entries rise one
 * semitone at a time, and the first 128 sit at the list index equal to their MIDI number. Nullable
 * reference checks are off for this file, so the string properties carry no null annotations and
 * start as empty strings.
 */
#nullable disable
using System.Collections.Generic;

namespace ZenriVio
{
    /// <summary>
    /// Static, so it is never instantiated. Outside code reads the table as
    /// SoundVariables.soundsList and names the entry type SoundVariables.SoundNotesModel, because
    /// the model class is nested inside this one.
    /// </summary>
    public static class SoundVariables
    {
        /// <summary>
        /// Holds 144 entries in rising pitch, one semitone apart. Entries 0 through 127 carry
        /// MidiNumber values equal to their list index, so soundsList[n] is the note for MIDI
        /// number n in that range. The 16 entries after them, G♯9 through B10, all carry -1.
        /// Frequencies follow the equal-tempered A440 scale, f = 440 × 2^((n − 69) / 12). For
        /// example, n = 60 gives 440 × 2^(−0.75) ≈ 261.6256, the stored value for C4. The field is
        /// public, static and not readonly, and the list is mutable. Any reassignment, insert,
        /// removal or sort is seen by every reader and breaks the index-to-number match.
        /// </summary>
        public static List<SoundNotesModel> soundsList = new List<SoundNotesModel>
        {
            new SoundNotesModel
            {
                // Pitch class and octave both follow from the MIDI number. The letter comes from n
                // mod 12 (0 = C, 9 = A), and the octave is n / 12 − 1 with integer division. For 0
                // that gives C in octave −1, hence the symbol C-1. For 69 it gives 69 mod 12 = 9
                // and 69 / 12 − 1 = 4, hence A4. The same arithmetic locates any entry up to 127
                // without searching.
                MidiNumber = 0,
                Name = "C-1\u00A0Double Pedal C",
                Symbol = "C-1",
                AltSymbol = "",
                Frequency = 8.1758
            },

            new SoundNotesModel
            {
                MidiNumber = 1,
                Name = "C♯-1/D♭-1",
                Symbol = "C♯-1",
                AltSymbol = "D♭-1",
                Frequency = 8.661955
            },

            new SoundNotesModel
            {
                MidiNumber = 2,
                Name = "D-1",
                Symbol = "D-1",
                AltSymbol = "",
                Frequency = 9.177025
            },

            new SoundNotesModel
            {
                MidiNumber = 3,
                Name = "D♯-1/E♭-1",
                Symbol = "D♯-1",
                AltSymbol = "E♭-1",
                Frequency = 9.72272
            },

            new SoundNotesModel
            {
                MidiNumber = 4,
                Name = "E-1",
                Symbol = "E-1",
                AltSymbol = "",
                Frequency = 10.30086
            },

            new SoundNotesModel
            {
                MidiNumber = 5,
                Name = "F-1",
                Symbol = "F-1",
                AltSymbol = "",
                Frequency = 10.91338
            },

            new SoundNotesModel
            {
                MidiNumber = 6,
                Name = "F♯-1/G♭-1",
                Symbol = "F♯-1",
                AltSymbol = "G♭-1",
                Frequency = 11.562325
            },

            new SoundNotesModel
            {
                MidiNumber = 7,
                Name = "G-1",
                Symbol = "G-1",
                AltSymbol = "",
                Frequency = 12.249855
            },

            new SoundNotesModel
            {
                MidiNumber = 8,
                Name = "G♯-1/A♭-1",
                Symbol = "G♯-1",
                AltSymbol = "A♭-1",
                Frequency = 12.97827
            },

            new SoundNotesModel
            {
                MidiNumber = 9,
                Name = "A-1",
                Symbol = "A-1",
                AltSymbol = "",
                Frequency = 13.75
            },

            new SoundNotesModel
            {
                MidiNumber = 10,
                Name = "A♯-1/B♭-1",
                Symbol = "A♯-1",
                AltSymbol = "B♭-1",
                Frequency = 14.56762
            },

            new SoundNotesModel
            {
                MidiNumber = 11,
                Name = "B-1",
                Symbol = "B-1",
                AltSymbol = "",
                Frequency = 15.433855
            },

            new SoundNotesModel
            {
                MidiNumber = 12,
                Name = "C0\u00A0Double Pedal C",
                Symbol = "C0",
                AltSymbol = "",
                Frequency = 16.3516
            },

            new SoundNotesModel
            {
                MidiNumber = 13,
                Name = "C♯0/D♭0",
                Symbol = "C♯0",
                AltSymbol = "D♭0",
                Frequency = 17.32391
            },

            new SoundNotesModel
            {
                MidiNumber = 14,
                Name = "D0",
                Symbol = "D0",
                AltSymbol = "",
                Frequency = 18.35405
            },

            new SoundNotesModel
            {
                MidiNumber = 15,
                Name = "D♯0/E♭0",
                Symbol = "D♯0",
                AltSymbol = "E♭0",
                Frequency = 19.44544
            },

            new SoundNotesModel
            {
                MidiNumber = 16,
                Name = "E0",
                Symbol = "E0",
                AltSymbol = "",
                Frequency = 20.60172
            },

            new SoundNotesModel
            {
                MidiNumber = 17,
                Name = "F0",
                Symbol = "F0",
                AltSymbol = "",
                Frequency = 21.82676
            },

            new SoundNotesModel
            {
                MidiNumber = 18,
                Name = "F♯0/G♭0",
                Symbol = "F♯0",
                AltSymbol = "G♭0",
                Frequency = 23.12465
            },

            new SoundNotesModel
            {
                MidiNumber = 19,
                Name = "G0",
                Symbol = "G0",
                AltSymbol = "",
                Frequency = 24.49971
            },

            new SoundNotesModel
            {
                MidiNumber = 20,
                Name = "G♯0/A♭0",
                Symbol = "G♯0",
                AltSymbol = "A♭0",
                Frequency = 25.95654
            },

            new SoundNotesModel
            {
                MidiNumber = 21,
                Name = "A0",
                Symbol = "A0",
                AltSymbol = "",
                Frequency = 27.5
            },

            new SoundNotesModel
            {
                MidiNumber = 22,
                Name = "A♯0/B♭0",
                Symbol = "A♯0",
                AltSymbol = "B♭0",
                Frequency = 29.13524
            },

            new SoundNotesModel
            {
                MidiNumber = 23,
                Name = "B0",
                Symbol = "B0",
                AltSymbol = "",
                Frequency = 30.86771
            },

            new SoundNotesModel
            {
                MidiNumber = 24,
                Name = "C1\u00A0Pedal C",
                Symbol = "C1",
                AltSymbol = "",
                Frequency = 32.7032
            },

            new SoundNotesModel
            {
                MidiNumber = 25,
                Name = "C♯1/D♭1",
                Symbol = "C♯1",
                AltSymbol = "D♭1",
                Frequency = 34.64783
            },

            new SoundNotesModel
            {
                MidiNumber = 26,
                Name = "D1",
                Symbol = "D1",
                AltSymbol = "",
                Frequency = 36.7081
            },

            new SoundNotesModel
            {
                MidiNumber = 27,
                Name = "D♯1/E♭1",
                Symbol = "D♯1",
                AltSymbol = "E♭1",
                Frequency = 38.89087
            },

            new SoundNotesModel
            {
                MidiNumber = 28,
                Name = "E1",
                Symbol = "E1",
                AltSymbol = "",
                Frequency = 41.20344
            },

            new SoundNotesModel
            {
                MidiNumber = 29,
                Name = "F1",
                Symbol = "F1",
                AltSymbol = "",
                Frequency = 43.65353
            },

            new SoundNotesModel
            {
                MidiNumber = 30,
                Name = "F♯1/G♭1",
                Symbol = "F♯1",
                AltSymbol = "G♭1",
                Frequency = 46.2493
            },

            new SoundNotesModel
            {
                MidiNumber = 31,
                Name = "G1",
                Symbol = "G1",
                AltSymbol = "",
                Frequency = 48.99943
            },

            new SoundNotesModel
            {
                MidiNumber = 32,
                Name = "G♯1/A♭1",
                Symbol = "G♯1",
                AltSymbol = "A♭1",
                Frequency = 51.91309
            },

            new SoundNotesModel
            {
                MidiNumber = 33,
                Name = "A1",
                Symbol = "A1",
                AltSymbol = "",
                Frequency = 55.0
            },

            new SoundNotesModel
            {
                MidiNumber = 34,
                Name = "A♯1/B♭1",
                Symbol = "A♯1",
                AltSymbol = "B♭1",
                Frequency = 58.27047
            },

            new SoundNotesModel
            {
                MidiNumber = 35,
                Name = "B1",
                Symbol = "B1",
                AltSymbol = "",
                Frequency = 61.73541
            },

            new SoundNotesModel
            {
                MidiNumber = 36,
                Name = "C2\u00A0Deep C",
                Symbol = "C2",
                AltSymbol = "",
                Frequency = 65.40639
            },

            new SoundNotesModel
            {
                MidiNumber = 37,
                Name = "C♯2/D♭2",
                Symbol = "C♯2",
                AltSymbol = "D♭2",
                Frequency = 69.29566
            },

            new SoundNotesModel
            {
                MidiNumber = 38,
                Name = "D2",
                Symbol = "D2",
                AltSymbol = "",
                Frequency = 73.41619
            },

            new SoundNotesModel
            {
                MidiNumber = 39,
                Name = "D♯2/E♭2",
                Symbol = "D♯2",
                AltSymbol = "E♭2",
                Frequency = 77.78175
            },

            new SoundNotesModel
            {
                MidiNumber = 40,
                Name = "E2",
                Symbol = "E2",
                AltSymbol = "",
                Frequency = 82.40689
            },

            new SoundNotesModel
            {
                MidiNumber = 41,
                Name = "F2",
                Symbol = "F2",
                AltSymbol = "",
                Frequency = 87.30706
            },

            new SoundNotesModel
            {
                MidiNumber = 42,
                Name = "F♯2/G♭2",
                Symbol = "F♯2",
                AltSymbol = "G♭2",
                Frequency = 92.49861
            },

            new SoundNotesModel
            {
                MidiNumber = 43,
                Name = "G2",
                Symbol = "G2",
                AltSymbol = "",
                Frequency = 97.99886
            },

            new SoundNotesModel
            {
                MidiNumber = 44,
                Name = "G♯2/A♭2",
                Symbol = "G♯2",
                AltSymbol = "A♭2",
                Frequency = 103.8262
            },

            new SoundNotesModel
            {
                MidiNumber = 45,
                Name = "A2",
                Symbol = "A2",
                AltSymbol = "",
                Frequency = 110.0
            },

            new SoundNotesModel
            {
                MidiNumber = 46,
                Name = "A♯2/B♭2",
                Symbol = "A♯2",
                AltSymbol = "B♭2",
                Frequency = 116.5409
            },

            new SoundNotesModel
            {
                MidiNumber = 47,
                Name = "B2",
                Symbol = "B2",
                AltSymbol = "",
                Frequency = 123.4708
            },

            new SoundNotesModel
            {
                MidiNumber = 48,
                Name = "C3",
                Symbol = "C3",
                AltSymbol = "",
                Frequency = 130.8128
            },

            new SoundNotesModel
            {
                MidiNumber = 49,
                Name = "C♯3/D♭3",
                Symbol = "C♯3",
                AltSymbol = "D♭3",
                Frequency = 138.5913
            },

            new SoundNotesModel
            {
                MidiNumber = 50,
                Name = "D3",
                Symbol = "D3",
                AltSymbol = "",
                Frequency = 146.8324
            },

            new SoundNotesModel
            {
                MidiNumber = 51,
                Name = "D♯3/E♭3",
                Symbol = "D♯3",
                AltSymbol = "E♭3",
                Frequency = 155.5635
            },

            new SoundNotesModel
            {
                MidiNumber = 52,
                Name = "E3",
                Symbol = "E3",
                AltSymbol = "",
                Frequency = 164.8138
            },

            new SoundNotesModel
            {
                MidiNumber = 53,
                Name = "F3",
                Symbol = "F3",
                AltSymbol = "",
                Frequency = 174.6141
            },

            new SoundNotesModel
            {
                MidiNumber = 54,
                Name = "F♯3/G♭3",
                Symbol = "F♯3",
                AltSymbol = "G♭3",
                Frequency = 184.9972
            },

            new SoundNotesModel
            {
                MidiNumber = 55,
                Name = "G3",
                Symbol = "G3",
                AltSymbol = "",
                Frequency = 195.9977
            },

            new SoundNotesModel
            {
                MidiNumber = 56,
                Name = "G♯3/A♭3",
                Symbol = "G♯3",
                AltSymbol = "A♭3",
                Frequency = 207.6523
            },

            new SoundNotesModel
            {
                MidiNumber = 57,
                Name = "A3",
                Symbol = "A3",
                AltSymbol = "",
                Frequency = 220.0
            },

            new SoundNotesModel
            {
                MidiNumber = 58,
                Name = "A♯3/B♭3",
                Symbol = "A♯3",
                AltSymbol = "B♭3",
                Frequency = 233.0819
            },

            new SoundNotesModel
            {
                MidiNumber = 59,
                Name = "B3",
                Symbol = "B3",
                AltSymbol = "",
                Frequency = 246.9417
            },

            new SoundNotesModel
            {
                MidiNumber = 60,
                Name = "C4\u00A0Middle C",
                Symbol = "C4",
                AltSymbol = "",
                Frequency = 261.6256
            },

            new SoundNotesModel
            {
                MidiNumber = 61,
                Name = "C♯4/D♭4",
                Symbol = "C♯4",
                AltSymbol = "D♭4",
                Frequency = 277.1826
            },

            new SoundNotesModel
            {
                MidiNumber = 62,
                Name = "D4",
                Symbol = "D4",
                AltSymbol = "",
                Frequency = 293.6648
            },

            new SoundNotesModel
            {
                MidiNumber = 63,
                Name = "D♯4/E♭4",
                Symbol = "D♯4",
                AltSymbol = "E♭4",
                Frequency = 311.127
            },

            new SoundNotesModel
            {
                MidiNumber = 64,
                Name = "E4",
                Symbol = "E4",
                AltSymbol = "",
                Frequency = 329.6276
            },

            new SoundNotesModel
            {
                MidiNumber = 65,
                Name = "F4",
                Symbol = "F4",
                AltSymbol = "",
                Frequency = 349.2282
            },

            new SoundNotesModel
            {
                MidiNumber = 66,
                Name = "F♯4/G♭4",
                Symbol = "F♯4",
                AltSymbol = "G♭4",
                Frequency = 369.9944
            },

            new SoundNotesModel
            {
                MidiNumber = 67,
                Name = "G4",
                Symbol = "G4",
                AltSymbol = "",
                Frequency = 391.9954
            },

            new SoundNotesModel
            {
                MidiNumber = 68,
                Name = "G♯4/A♭4",
                Symbol = "G♯4",
                AltSymbol = "A♭4",
                Frequency = 415.3047
            },

            new SoundNotesModel
            {
                MidiNumber = 69,
                Name = "A4\u00A0A440",
                Symbol = "A4",
                AltSymbol = "",
                Frequency = 440.0
            },

            new SoundNotesModel
            {
                MidiNumber = 70,
                Name = "A♯4/B♭4",
                Symbol = "A♯4",
                AltSymbol = "B♭4",
                Frequency = 466.1638
            },

            new SoundNotesModel
            {
                MidiNumber = 71,
                Name = "B4",
                Symbol = "B4",
                AltSymbol = "",
                Frequency = 493.8833
            },

            new SoundNotesModel
            {
                MidiNumber = 72,
                Name = "C5\u00A0Tenor C",
                Symbol = "C5",
                AltSymbol = "",
                Frequency = 523.2511
            },

            new SoundNotesModel
            {
                MidiNumber = 73,
                Name = "C♯5/D♭5",
                Symbol = "C♯5",
                AltSymbol = "D♭5",
                Frequency = 554.3653
            },

            new SoundNotesModel
            {
                MidiNumber = 74,
                Name = "D5",
                Symbol = "D5",
                AltSymbol = "",
                Frequency = 587.3295
            },

            new SoundNotesModel
            {
                MidiNumber = 75,
                Name = "D♯5/E♭5",
                Symbol = "D♯5",
                AltSymbol = "E♭5",
                Frequency = 622.254
            },

            new SoundNotesModel
            {
                MidiNumber = 76,
                Name = "E5",
                Symbol = "E5",
                AltSymbol = "",
                Frequency = 659.2551
            },

            new SoundNotesModel
            {
                MidiNumber = 77,
                Name = "F5",
                Symbol = "F5",
                AltSymbol = "",
                Frequency = 698.4565
            },

            new SoundNotesModel
            {
                MidiNumber = 78,
                Name = "F♯5/G♭5",
                Symbol = "F♯5",
                AltSymbol = "G♭5",
                Frequency = 739.9888
            },

            new SoundNotesModel
            {
                MidiNumber = 79,
                Name = "G5",
                Symbol = "G5",
                AltSymbol = "",
                Frequency = 783.9909
            },

            new SoundNotesModel
            {
                MidiNumber = 80,
                Name = "G♯5/A♭5",
                Symbol = "G♯5",
                AltSymbol = "A♭5",
                Frequency = 830.6094
            },

            new SoundNotesModel
            {
                MidiNumber = 81,
                Name = "A5",
                Symbol = "A5",
                AltSymbol = "",
                Frequency = 880.0
            },

            new SoundNotesModel
            {
                MidiNumber = 82,
                Name = "A♯5/B♭5",
                Symbol = "A♯5",
                AltSymbol = "B♭5",
                Frequency = 932.3275
            },

            new SoundNotesModel
            {
                MidiNumber = 83,
                Name = "B5",
                Symbol = "B5",
                AltSymbol = "",
                Frequency = 987.7666
            },

            new SoundNotesModel
            {
                MidiNumber = 84,
                Name = "C6\u00A0Soprano C\u00A0(High C)",
                Symbol = "C6",
                AltSymbol = "",
                Frequency = 1046.502
            },

            new SoundNotesModel
            {
                MidiNumber = 85,
                Name = "C♯6/D♭6",
                Symbol = "C♯6",
                AltSymbol = "D♭6",
                Frequency = 1108.731
            },

            new SoundNotesModel
            {
                MidiNumber = 86,
                Name = "D6",
                Symbol = "D6",
                AltSymbol = "",
                Frequency = 1174.659
            },

            new SoundNotesModel
            {
                MidiNumber = 87,
                Name = "D♯6/E♭6",
                Symbol = "D♯6",
                AltSymbol = "E♭6",
                Frequency = 1244.508
            },

            new SoundNotesModel
            {
                MidiNumber = 88,
                Name = "E6",
                Symbol = "E6",
                AltSymbol = "",
                Frequency = 1318.51
            },

            new SoundNotesModel
            {
                MidiNumber = 89,
                Name = "F6",
                Symbol = "F6",
                AltSymbol = "",
                Frequency = 1396.913
            },

            new SoundNotesModel
            {
                MidiNumber = 90,
                Name = "F♯6/G♭6",
                Symbol = "F♯6",
                AltSymbol = "G♭6",
                Frequency = 1479.978
            },

            new SoundNotesModel
            {
                MidiNumber = 91,
                Name = "G6",
                Symbol = "G6",
                AltSymbol = "",
                Frequency = 1567.982
            },

            new SoundNotesModel
            {
                MidiNumber = 92,
                Name = "G♯6/A♭6",
                Symbol = "G♯6",
                AltSymbol = "A♭6",
                Frequency = 1661.219
            },

            new SoundNotesModel
            {
                MidiNumber = 93,
                Name = "A6",
                Symbol = "A6",
                AltSymbol = "",
                Frequency = 1760.0
            },

            new SoundNotesModel
            {
                MidiNumber = 94,
                Name = "A♯6/B♭6",
                Symbol = "A♯6",
                AltSymbol = "B♭6",
                Frequency = 1864.655
            },

            new SoundNotesModel
            {
                MidiNumber = 95,
                Name = "B6",
                Symbol = "B6",
                AltSymbol = "",
                Frequency = 1975.533
            },

            new SoundNotesModel
            {
                MidiNumber = 96,
                Name = "C7\u00A0Double high C",
                Symbol = "C7",
                AltSymbol = "",
                Frequency = 2093.005
            },

            new SoundNotesModel
            {
                MidiNumber = 97,
                Name = "C♯7/D♭7",
                Symbol = "C♯7",
                AltSymbol = "D♭7",
                Frequency = 2217.461
            },

            new SoundNotesModel
            {
                MidiNumber = 98,
                Name = "D7",
                Symbol = "D7",
                AltSymbol = "",
                Frequency = 2349.318
            },

            new SoundNotesModel
            {
                MidiNumber = 99,
                Name = "D♯7/E♭7",
                Symbol = "D♯7",
                AltSymbol = "E♭7",
                Frequency = 2489.016
            },

            new SoundNotesModel
            {
                MidiNumber = 100,
                Name = "E7",
                Symbol = "E7",
                AltSymbol = "",
                Frequency = 2637.02
            },

            new SoundNotesModel
            {
                MidiNumber = 101,
                Name = "F7",
                Symbol = "F7",
                AltSymbol = "",
                Frequency = 2793.826
            },

            new SoundNotesModel
            {
                MidiNumber = 102,
                Name = "F♯7/G♭7",
                Symbol = "F♯7",
                AltSymbol = "G♭7",
                Frequency = 2959.955
            },

            new SoundNotesModel
            {
                MidiNumber = 103,
                Name = "G7",
                Symbol = "G7",
                AltSymbol = "",
                Frequency = 3135.963
            },

            new SoundNotesModel
            {
                MidiNumber = 104,
                Name = "G♯7/A♭7",
                Symbol = "G♯7",
                AltSymbol = "A♭7",
                Frequency = 3322.438
            },

            new SoundNotesModel
            {
                MidiNumber = 105,
                Name = "A7",
                Symbol = "A7",
                AltSymbol = "",
                Frequency = 3520.0
            },

            new SoundNotesModel
            {
                MidiNumber = 106,
                Name = "A♯7/B♭7",
                Symbol = "A♯7",
                AltSymbol = "B♭7",
                Frequency = 3729.31
            },

            new SoundNotesModel
            {
                MidiNumber = 107,
                Name = "B7",
                Symbol = "B7",
                AltSymbol = "",
                Frequency = 3951.066
            },

            new SoundNotesModel
            {
                MidiNumber = 108,
                Name = "C8\u00A0Eighth octave",
                Symbol = "C8",
                AltSymbol = "",
                Frequency = 4186.009
            },

            new SoundNotesModel
            {
                MidiNumber = 109,
                Name = "C♯8/D♭8",
                Symbol = "C♯8",
                AltSymbol = "D♭8",
                Frequency = 4434.922
            },

            new SoundNotesModel
            {
                MidiNumber = 110,
                Name = "D8",
                Symbol = "D8",
                AltSymbol = "",
                Frequency = 4698.636
            },

            new SoundNotesModel
            {
                MidiNumber = 111,
                Name = "D♯8/E♭8",
                Symbol = "D♯8",
                AltSymbol = "E♭8",
                Frequency = 4978.032
            },

            new SoundNotesModel
            {
                MidiNumber = 112,
                Name = "E8",
                Symbol = "E8",
                AltSymbol = "",
                Frequency = 5274.041
            },

            new SoundNotesModel
            {
                MidiNumber = 113,
                Name = "F8",
                Symbol = "F8",
                AltSymbol = "",
                Frequency = 5587.652
            },

            new SoundNotesModel
            {
                MidiNumber = 114,
                Name = "F♯8/G♭8",
                Symbol = "F♯8",
                AltSymbol = "G♭8",
                Frequency = 5919.911
            },

            new SoundNotesModel
            {
                MidiNumber = 115,
                Name = "G8",
                Symbol = "G8",
                AltSymbol = "",
                Frequency = 6271.927
            },

            new SoundNotesModel
            {
                MidiNumber = 116,
                Name = "G♯8/A♭8",
                Symbol = "G♯8",
                AltSymbol = "A♭8",
                Frequency = 6644.875
            },

            new SoundNotesModel
            {
                MidiNumber = 117,
                Name = "A8",
                Symbol = "A8",
                AltSymbol = "",
                Frequency = 7040.0
            },

            new SoundNotesModel
            {
                MidiNumber = 118,
                Name = "A♯8/B♭8",
                Symbol = "A♯8",
                AltSymbol = "B♭8",
                Frequency = 7458.62
            },

            new SoundNotesModel
            {
                MidiNumber = 119,
                Name = "B8",
                Symbol = "B8",
                AltSymbol = "",
                Frequency = 7902.133
            },

            new SoundNotesModel
            {
                MidiNumber = 120,
                Name = "C9",
                Symbol = "C9",
                AltSymbol = "",
                Frequency = 8372.018
            },

            new SoundNotesModel
            {
                MidiNumber = 121,
                Name = "C♯9/D♭9",
                Symbol = "C♯9",
                AltSymbol = "D♭9",
                Frequency = 8869.844
            },

            new SoundNotesModel
            {
                MidiNumber = 122,
                Name = "D9",
                Symbol = "D9",
                AltSymbol = "",
                Frequency = 9397.272
            },

            new SoundNotesModel
            {
                MidiNumber = 123,
                Name = "D♯9/E♭9",
                Symbol = "D♯9",
                AltSymbol = "E♭9",
                Frequency = 9956.064
            },

            new SoundNotesModel
            {
                MidiNumber = 124,
                Name = "E9",
                Symbol = "E9",
                AltSymbol = "",
                Frequency = 10548.082
            },

            new SoundNotesModel
            {
                MidiNumber = 125,
                Name = "F9",
                Symbol = "F9",
                AltSymbol = "",
                Frequency = 11175.304
            },

            new SoundNotesModel
            {
                MidiNumber = 126,
                Name = "F♯9/G♭9",
                Symbol = "F♯9",
                AltSymbol = "G♭9",
                Frequency = 11839.822
            },

            new SoundNotesModel
            {
                MidiNumber = 127,
                Name = "G9",
                Symbol = "G9",
                AltSymbol = "",
                Frequency = 12543.854
            },

            new SoundNotesModel
            {
                MidiNumber = -1,
                Name = "G♯9/A♭9",
                Symbol = "G♯9",
                AltSymbol = "A♭9",
                Frequency = 13289.75
            },

            new SoundNotesModel
            {
                MidiNumber = -1,
                Name = "A9",
                Symbol = "A9",
                AltSymbol = "",
                Frequency = 14080.0
            },

            new SoundNotesModel
            {
                MidiNumber = -1,
                Name = "A♯9/B♭9",
                Symbol = "A♯9",
                AltSymbol = "B♭9",
                Frequency = 14917.24
            },

            new SoundNotesModel
            {
                MidiNumber = -1,
                Name = "B9",
                Symbol = "B9",
                AltSymbol = "",
                Frequency = 15804.266
            },

            new SoundNotesModel
            {
                MidiNumber = -1,
                Name = "C10",
                Symbol = "C10",
                AltSymbol = "",
                Frequency = 16744.036
            },

            new SoundNotesModel
            {
                MidiNumber = -1,
                Name = "C♯10/D♭10",
                Symbol = "C♯10",
                AltSymbol = "D♭10",
                Frequency = 17739.688
            },

            new SoundNotesModel
            {
                MidiNumber = -1,
                Name = "D10",
                Symbol = "D10",
                AltSymbol = "",
                Frequency = 18794.544
            },

            new SoundNotesModel
            {
                MidiNumber = -1,
                Name = "D♯10/E♭10",
                Symbol = "D♯10",
                AltSymbol = "E♭10",
                Frequency = 19912.128
            },

            new SoundNotesModel
            {
                MidiNumber = -1,
                Name = "E10",
                Symbol = "E10",
                AltSymbol = "",
                Frequency = 21096.164
            },

            new SoundNotesModel
            {
                MidiNumber = -1,
                Name = "F10",
                Symbol = "F10",
                AltSymbol = "",
                Frequency = 22350.608
            },

            new SoundNotesModel
            {
                MidiNumber = -1,
                Name = "F♯10/G♭10",
                Symbol = "F♯10",
                AltSymbol = "G♭10",
                Frequency = 23679.644
            },

            new SoundNotesModel
            {
                MidiNumber = -1,
                Name = "G10",
                Symbol = "G10",
                AltSymbol = "",
                Frequency = 25087.708
            },

            new SoundNotesModel
            {
                MidiNumber = -1,
                Name = "G♯10/A♭10",
                Symbol = "G♯10",
                AltSymbol = "A♭10",
                Frequency = 26579.5
            },

            new SoundNotesModel
            {
                MidiNumber = -1,
                Name = "A10",
                Symbol = "A10",
                AltSymbol = "",
                Frequency = 28160.0
            },

            new SoundNotesModel
            {
                MidiNumber = -1,
                Name = "A♯10/B♭10",
                Symbol = "A♯10",
                AltSymbol = "B♭10",
                Frequency = 29834.48
            },

            new SoundNotesModel
            {
                MidiNumber = -1,
                Name = "B10",
                Symbol = "B10",
                AltSymbol = "",
                Frequency = 31608.532
            }
        };

        /// <summary>
        /// Each table row is a plain set of mutable auto-properties with defaults and no logic. The
        /// table's object initializers set only MidiNumber, Name, Symbol, AltSymbol and Frequency.
        /// The other three properties keep their defaults in every row, so reading them straight
        /// from soundsList gives an empty string or false.
        /// </summary>
        public class SoundNotesModel
        {
            /// <summary>
            /// Defaults to -1, the same value the table gives the pitches above 127. An instance
            /// built with no initializer therefore looks like one of those rows. Since 16 rows
            /// share -1, a search such as Find(x =&gt; x.MidiNumber == -1) stops at the first of
            /// them, G♯9; only Symbol or Name tells them apart. For the other rows the value also
            /// equals the row's list index.
            /// </summary>
            public int MidiNumber { get; set; } = -1;
            /// <summary>
            /// Stays an empty string in every row, because the table never assigns it. Nothing in
            /// this class keeps it in step with MidiNumber, so setting one does not change the
            /// other.
            /// </summary>
            public string MidiNumberStg { get; set; } = "";

            /// <summary>
            /// For natural notes the table's Name equals Symbol, for example "D4". For notes with
            /// two spellings it is Symbol and AltSymbol joined by a slash, for example "F♯4/G♭4".
            /// Some C rows and A4 add a non-breaking space (U+00A0) and a label, as in "C4" +
            /// U+00A0 + "Middle C". A comparison or split on an ordinary space will not match those
            /// names. Name is unique across all 144 rows.
            /// </summary>
            public string Name { get; set; } = "";
            /// <summary>
            /// Uses the Unicode sharp sign ♯ (U+266F), not the ASCII #, so a lookup with "C#4"
            /// finds nothing. Each row's Symbol is distinct, which makes it the only short field
            /// that identifies the 16 rows numbered -1. The octave part can carry a minus sign
            /// ("C-1", "C♯-1") or have two digits ("C10"). Code that reads the octave back out must
            /// take everything after the letter and any ♯ as a signed number.
            /// </summary>
            public string Symbol { get; set; } = "";
            /// <summary>
            /// Holds the flat spelling, written with the Unicode flat sign ♭ (U+266D), for rows
            /// that have one, for example "G♭4" beside "F♯4". It is an empty string for the natural
            /// notes C, D, E, F, G, A and B. In this table an empty AltSymbol therefore coincides
            /// with a natural note and a filled one with a sharp/flat pair.
            /// </summary>
            public string AltSymbol { get; set; } = "";
            /// <summary>
            /// Defaults to false and is never set in the table, so every row reads false, naturals
            /// such as C4 included. Whether a row is a natural can be read from an empty AltSymbol,
            /// or from n mod 12 being 0, 2, 4, 5, 7, 9 or 11 for the numbered rows.
            /// </summary>
            public bool WhiteKeyInd { get; set; } = false;
            /// <summary>
            /// Defaults to an empty string and is left at that default in every row of soundsList.
            /// Code that reads it directly from the table always gets "".
            /// </summary>
            public string KeyColor { get; set; } = "";
            /// <summary>
            /// Stored rounded to about seven significant figures, so a value computed from 440 ×
            /// 2^((n − 69) / 12) will rarely equal it with ==. For example, C4 computes to about
            /// 261.625565 but is stored as 261.6256. Compare with a tolerance, or pick the nearest
            /// row, rather than testing for exact equality. Rows twelve apart differ by a factor of
            /// two: C4 261.6256 doubles to C5 523.2511, and G♯8 6644.875 doubles to G♯9 13289.75.
            /// Only the A rows hold exact round values, such as 27.5, 55.0, 110.0 and 440.0.
            /// </summary>
            public double Frequency { get; set; } = 0;
        }
    }
}
