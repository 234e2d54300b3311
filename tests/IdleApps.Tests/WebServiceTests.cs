/*
 * Runs the suite's web calls against a StandInServer that TestSupport starts on a free loopback
 * port, answering from webservice-data.json beside the test assembly. xUnit creates a new class
 * instance for every test, so the field initializer starts a fresh server for each test and
 * Dispose stops it. A test that needs other data stops that server and starts one from a temp
 * file, assigning it back to the field so that Dispose stops the replacement. The WpfTypes fixture
 * lets the ZenriVio classes load under Mono.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MMLibD;
using Xunit;

namespace IdleApps.Tests
{
    /// <summary> The jobs that call the vendor's web services, each against a stand-in of its own. </summary>
    public class WebServiceTests : IClassFixture<WpfTypes>, IDisposable
    {
        /// <summary>
        /// StartWebService also points MMLibW.Constants.webEndpoint at the new port, so every call
        /// this test makes goes to this server.
        /// </summary>
        private WebService.StandInServer server = TestSupport.StartWebService();

        public void Dispose()
        {
            server.Stop();
        }

        [Fact]
        public void AnInstructionIsFoundByItsKeywordOnly()
        {
            var functions = new ZenriVio.InstructionFunctions();
            // The StandInServer looks instructions up by keyword alone, ignoring case, and answers
            // 404 when none matches; GetInstruction is expected to report that as false.
            Assert.True(functions.GetInstruction("quarorel", -1, -1, out SetupInstructionsModel instruction, out string message));
            Assert.Equal("Idle Bird", instruction.InstructionsTitle);
            Assert.Equal(2, instruction.InstructionsId);
            Assert.False(functions.GetInstruction("unknown", -1, -1, out instruction, out message));
        }

        [Fact]
        public void TheDocumentationListAndItsEntries()
        {
            var functions = new ZenriVio.InstructionFunctions();
            // The list starts with one placeholder entry, so the assertion shows that GetMoreAll
            // replaces the contents rather than adding to them.
            var list = new List<SetupInstructionsMoreModel> { new SetupInstructionsMoreModel() };
            // The StandInServer sorts instruction 1's entries by Sequence, so they arrive as 1, 2,
            // 3 whatever their order in the data file.
            Assert.True(functions.GetMoreAll(1, ref list, out string message));
            Assert.Equal(new[] { 1, 2, 3 }, list.Select(m => m.Sequence));
            // For an id with no entries, the StandInServer still answers with an empty MoreList,
            // so the call succeeds and the list is emptied.
            Assert.True(functions.GetMoreAll(2, ref list, out message));
            Assert.Empty(list);

            var entry = new SetupInstructionsMoreModel();
            Assert.True(functions.GetMoreEntry(1, 2, ref entry, out message));
            Assert.Equal("telsalor", entry.MoreKeyword);
            // No entry has sequence 9, so the StandInServer answers 404 and GetMoreEntry is
            // expected to return false.
            Assert.False(functions.GetMoreEntry(1, 9, ref entry, out message));
        }

        [Fact]
        public void TheLicenseAgreementIsTitleBlankLineAndBody()
        {
            // The agreement comes from the SetupDocuments call. The test expects the title with a
            // line break, then a line holding only a line break, then the body, five lines in all
            // for the shipped data.
            Assert.True(new ZenriVio.LicenseAgreementRead().Read(out List<string> lines, out int error, out string message));
            Assert.Equal(0, error);
            Assert.Equal("License Agreement" + Environment.NewLine, lines[0]);
            Assert.Equal(Environment.NewLine, lines[1]);
            Assert.Equal("This software is licensed, not sold.", lines[2]);
            Assert.Equal(5, lines.Count);
        }

        [Fact]
        public void ALicenseAgreementWithoutTextGives2615()
        {
            // The server is swapped for one whose only document has a text of a single space; the
            // field is reassigned so that Dispose stops the new server.
            server.Stop();
            string data = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
            File.WriteAllText(data, "{ \"Documents\": [ { \"DocumentKeyword\": \"LicenseAgreement\", \"DocumentTitle\": \"License\", \"DocumentText\": \" \" } ] }");
            server = TestSupport.StartWebService(data);

            Assert.False(new ZenriVio.LicenseAgreementRead().Read(out List<string> lines, out int error, out string message));
            // A body that is only white space is expected to fail with error 2615.
            Assert.Equal(2615, error);
        }

        [Fact]
        public void NoServiceAnsweringGivesNoLicenseAgreement()
        {
            // With the server stopped, nothing listens at the endpoint's port, so Read fails and
            // returns no lines.
            server.Stop();
            Assert.False(new ZenriVio.LicenseAgreementRead().Read(out List<string> lines, out int error, out string message));
            Assert.Empty(lines);
        }

        [Fact]
        public void TheLicenseFileEndsAtItsVersionLine()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            // zzzRead reads a local file instead of the service: the lines before the one that
            // starts with MMVER are kept, and that line and everything after it are dropped.
            File.WriteAllText(file, "Terms\nMore terms\nMMVER 2024.01.01 000000\nafter the end\n");
            var reader = new ZenriVio.LicenseAgreementRead();
            Assert.True(reader.zzzRead(file, out List<string> lines, out int error, out string message));
            Assert.Equal(new[] { "Terms", "More terms" }, lines);

            File.WriteAllText(file, "Terms\nno version line\n");
            // A file with no version line is expected to fail with 2611.
            Assert.False(reader.zzzRead(file, out lines, out error, out message));
            Assert.Equal(2611, error);
        }

        [Fact]
        public void TheMusicServiceGivesASongAPlaylistAndTheLists()
        {
            // MusicService fills the model passed by ref, and the same model is reused through
            // every call below, so each assertion reads what the latest call left in it.
            var call = new MMLibIdle.WebCall();
            var music = new WebServiceMusicReturnModel();
            Assert.True(call.MusicService("morning", ref music));
            Assert.False(music.Music.PlaylistInd);
            Assert.Equal("https://vendor-site.example/Music/morning.mp3", music.Music.FileOrURL);
            Assert.Empty(music.MusicList);

            // For a playlist, the StandInServer turns each listed keyword into the song of that
            // keyword in playlist order, dropping names that are unknown or are playlists.
            Assert.True(call.MusicService("daylong", ref music));
            Assert.True(music.Music.PlaylistInd);
            Assert.Equal(new[] { "morning", "evening" }, music.MusicList.Select(m => m.MusicKeyword));

            // "Playlists" and "Songs" are keywords that the StandInServer answers with every
            // playlist, or every song, in data-file order.
            Assert.True(call.MusicService("Playlists", ref music));
            Assert.Equal(new[] { "Day Long", "Weather" }, music.MusicList.Select(m => m.MusicName));
            Assert.True(call.MusicService("Songs", ref music));
            Assert.Equal(new[] { "morning", "evening", "rain" }, music.MusicList.Select(m => m.MusicKeyword));

            // An unknown keyword gets a 404; the model keeps what the Songs call put in it, as the
            // next line checks.
            Assert.False(call.MusicService("unknown", ref music));
            Assert.Equal("Songs", music.Music.MusicKeyword);
        }

        [Fact]
        public void AKeywordWithAnAmpersandReachesTheMusicService()
        {
            server.Stop();
            string data = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
            // The ampersand would split the query string if it were sent unescaped, so success
            // shows that the request JSON reached the StandInServer whole.
            File.WriteAllText(data, "{ \"Music\": [ { \"MusicKeyword\": \"rock&roll\", \"FileOrURL\": \"rock.mp3\" } ] }");
            server = TestSupport.StartWebService(data);

            var music = new WebServiceMusicReturnModel();
            Assert.True(new MMLibIdle.WebCall().MusicService("rock&roll", ref music));
            Assert.Equal("rock.mp3", music.Music.FileOrURL);
        }
    }
}
