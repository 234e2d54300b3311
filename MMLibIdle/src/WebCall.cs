using MMLibD;
using Newtonsoft.Json;
using ZenriVio;

namespace MMLibIdle
{
    /// <summary>
    /// The idle apps' calls to the vendor's web services.
    /// </summary>
    public class WebCall
    {
        /// <summary>
        /// Asks the music service for a song, a playlist with its songs, or the lists "Playlists"
        /// and "Songs". False when the service fails or knows no such keyword; model is then left
        /// as it was.
        /// </summary>
        public bool MusicService(string keyword, ref WebServiceMusicReturnModel model)
        {
            string request = JsonConvert.SerializeObject(new SetupMusicModel { MusicKeyword = keyword });
            if (!InstructionsWebCall.Service("Music", request, out string response)) return false;
            WebServiceMusicReturnModel answer;
            try
            {
                answer = JsonConvert.DeserializeObject<WebServiceMusicReturnModel>(response);
            }
            catch (JsonException)
            {
                return false;
            }
            if (answer?.Music == null) return false;
            model = answer;
            return true;
        }
    }
}
