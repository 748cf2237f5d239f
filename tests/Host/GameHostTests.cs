using System;
using System.Diagnostics;
using System.IO;
using BrasaVel;
using GalvoVio;
using GameHost;
using Spring.Comms;
using Spring.DataBinding.Data;
using Tests.Server;
using Tests.Social;
using Xunit;

namespace Tests.Host
{
    /// <summary>
    /// examples/GameHost as a player starts it, offscreen, in its own process: MonoGame lets a
    /// process make its games on one thread only, which the drawing tests' game holds here. The
    /// test runs the stand-in server and reads the game's save as the game's next start does.
    /// </summary>
    [Collection("SocialManager")]
    public class GameHostTests
    {
        /// <summary>
        /// Null while the game has not written it, or is writing it again.
        /// </summary>
        static SocialManagerMain LoadSave()
        {
            try
            {
                using (FileStream stream = File.OpenRead(Game1.SaveFile))
                {
                    SocialManagerMain saved = new SocialManagerMain(true, Game1.GameSocial, false, "save", true);
                    saved.LoadSocialManager(new Reader(stream), false);
                    return saved;
                }
            }
            catch (IOException)
            {
                return null;
            }
        }

        [Fact]
        public void GameStartedOffscreenGetsItsPlayerAServerAccountAndSavesIt_WithTheMachinesUserNameOnTheServer()
        {
            File.Delete(Game1.SaveFile);
            using (TestServer server = TestServer.Start())
            {
                // Its environment is this one's, which now holds the server's SPRING_COMMS_PORT.
                ProcessStartInfo start = new ProcessStartInfo("dotnet");
                start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "GameHost.dll"));
                start.Environment["SDL_VIDEODRIVER"] = "offscreen";
                start.Environment["ALSOFT_DRIVERS"] = "null";
                Process game = Process.Start(start);
                try
                {
                    SocialManagerMain saved = null;
                    TestServer.WaitUntil(delegate ()
                    {
                        Assert.False(game.HasExited, "the game quit");
                        saved = LoadSave();
                        return saved != null && AccountsTests.PixID(saved) != "";
                    });

                    bool has;
                    string gameID = saved.GetUser().GetThisSocialPair(Game1.GameSocial, out has).UID;
                    object account = TestServer.Request<GetPixIDFromSubAccountResponse, GetPixIDFromSubAccount>(new GetPixIDFromSubAccount { t = (int)Game1.GameSocial, i = SocialTypes.PrependReturn(Game1.GameSocial, gameID) });
                    Assert.Equal(SocialTypes.PrependReturn(SocialType.Selvanex, AccountsTests.PixID(saved)), Assert.IsType<GetPixIDFromSubAccountResponse>(account).p);

                    // The name it gave its player, the machine's user name, reaches the server.
                    GetName name = new GetName { p = SocialTypes.PrependReturn(SocialType.Selvanex, AccountsTests.PixID(saved)) };
                    TestServer.WaitUntil(() => (TestServer.Request<GetNameResponse, GetName>(name) as GetNameResponse)?.n == Environment.UserName);
                }
                finally
                {
                    game.Kill();
                    game.WaitForExit();
                    game.Dispose();
                    File.Delete(Game1.SaveFile);
                }
            }
        }
    }
}
