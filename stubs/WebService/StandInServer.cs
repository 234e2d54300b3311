// STAND-IN: the vendor's web services cannot be had here. This small server answers the calls the
// suite makes (Instructions/Instruction, Instructions/MoreList, Instructions/MoreEntry,
// SetupDocuments and Music, each with ?Json=<request model>) by looking the request up in a data
// file, webservice-data.json beside it. What the file does not hold is not found.
//
// Start: mono WebService.exe <port> [data file]; then point the programs at it with
// MMLIBW_WEB_ENDPOINT=http://127.0.0.1:<port>
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using MMLibD;
using Newtonsoft.Json;

namespace WebService
{
    public class StandInData
    {
        public List<SetupInstructionsModel> Instructions { get; set; } = new List<SetupInstructionsModel>();
        public List<SetupInstructionsMoreModel> More { get; set; } = new List<SetupInstructionsMoreModel>();
        public List<SetupDocumentsModel> Documents { get; set; } = new List<SetupDocumentsModel>();
        public List<StandInMusic> Music { get; set; } = new List<StandInMusic>();
    }

    /// <summary> A song, or a playlist with the keywords of its songs. </summary>
    public class StandInMusic : SetupMusicModel
    {
        public List<string> Songs { get; set; } = new List<string>();
    }

    public class StandInServer
    {
        private readonly StandInData data;
        private readonly HttpListener listener = new HttpListener();

        public StandInServer(string dataFile)
        {
            data = JsonConvert.DeserializeObject<StandInData>(File.ReadAllText(dataFile));
        }

        public static void Main(string[] args)
        {
            string dataFile = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "webservice-data.json");
            new StandInServer(dataFile).Start(int.Parse(args[0]));
            Console.WriteLine("Listening on http://127.0.0.1:" + args[0] + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start(int port)
        {
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                object answer;
                try
                {
                    answer = Answer(context.Request.Url.AbsolutePath.Trim('/'), context.Request.QueryString["Json"] ?? "");
                }
                catch (Exception)
                {
                    answer = null;
                }
                byte[] body = answer == null ? new byte[0] : Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
                context.Response.StatusCode = answer == null ? 404 : 200;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        /// <summary> The answer to a call, or null when the data holds nothing for it. </summary>
        public object Answer(string function, string json)
        {
            switch (function)
            {
                case "Instructions/Instruction":
                    var asked = JsonConvert.DeserializeObject<WebServiceInstructionRequestModel>(json);
                    var instruction = data.Instructions.FirstOrDefault(i =>
                        string.Equals(i.InstructionsKeyword, asked.InstructionsKeyword, StringComparison.OrdinalIgnoreCase));
                    return instruction == null ? null : new WebServiceInstructionReturnModel { Instructions = instruction };
                case "Instructions/MoreList":
                    asked = JsonConvert.DeserializeObject<WebServiceInstructionRequestModel>(json);
                    return new WebServiceInstructionReturnModel
                    {
                        MoreList = data.More.Where(m => m.InstructionsId == asked.InstructionsId).OrderBy(m => m.Sequence).ToList()
                    };
                case "Instructions/MoreEntry":
                    asked = JsonConvert.DeserializeObject<WebServiceInstructionRequestModel>(json);
                    var entry = data.More.FirstOrDefault(m => m.InstructionsId == asked.InstructionsId && m.Sequence == asked.Sequence);
                    return entry == null ? null : new WebServiceInstructionReturnModel { MoreEntry = entry };
                case "SetupDocuments":
                    var document = JsonConvert.DeserializeObject<SetupDocumentsModel>(json);
                    return data.Documents.FirstOrDefault(d => d.DocumentKeyword == document.DocumentKeyword);
                case "Music":
                    return Music(JsonConvert.DeserializeObject<SetupMusicModel>(json).MusicKeyword);
            }
            return null;
        }

        private WebServiceMusicReturnModel Music(string keyword)
        {
            if (keyword == "Playlists" || keyword == "Songs")
            {
                bool playlists = keyword == "Playlists";
                return new WebServiceMusicReturnModel
                {
                    Music = new SetupMusicModel { MusicKeyword = keyword, MusicName = keyword, PlaylistInd = playlists },
                    MusicList = data.Music.Where(m => m.PlaylistInd == playlists).Select(Plain).ToList()
                };
            }
            var music = data.Music.FirstOrDefault(m => m.MusicKeyword == keyword);
            if (music == null) return null;
            var answer = new WebServiceMusicReturnModel { Music = Plain(music) };
            if (music.PlaylistInd)
                answer.MusicList = music.Songs.Select(s => data.Music.FirstOrDefault(m => m.MusicKeyword == s && !m.PlaylistInd))
                    .Where(m => m != null).Select(Plain).ToList();
            return answer;
        }

        private static SetupMusicModel Plain(StandInMusic music)
        {
            return new SetupMusicModel
            {
                MusicKeyword = music.MusicKeyword,
                MusicName = music.MusicName,
                FileOrURL = music.FileOrURL,
                PlayTime = music.PlayTime,
                PlaylistInd = music.PlaylistInd
            };
        }
    }
}
