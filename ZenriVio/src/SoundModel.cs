/*
 * Plain value holders pairing a note name with a frequency, one also with a time.
 */
namespace ZenriVio
{
    public struct SoundModel
    {
        public string Note { get; set; }
        public int Freq { get; set; }
    }
    public struct SoundScoreModel
    {
        public string Note { get; set; }
        public int Freq { get; set; }
        public int Time { get; set; }
    }
}
