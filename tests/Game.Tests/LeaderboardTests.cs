/*
 * Starts a LeaderboardServer on a free loopback port and fills it with scores over HTTP. It then
 * boots the game against that URL and loads the Leaderboard scene. Board waits until the scene's
 * ScoreboardPackage reports done and steps once more. After that, the rows, their texts and the
 * handler's fields are read by reflection through TestGame.Field. The local Until polls against a
 * real-time stopwatch with 10 ms sleeps, because the answers arrive over the network.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// J12: the leaderboard scene over HTTP against the leaderboard server stand-in on a free port.
/// </summary>
public class LeaderboardTests
{
    /// <summary>
    /// One shared HttpClient serves every request, and Get blocks on its result.
    /// </summary>
    private static readonly HttpClient Client = new HttpClient();

    [Fact]
    public void BoardShowsTopTenWithThePlayersRowAtRankPlusOneAndFiltersTheName()
    {
        using LeaderboardServer server = Server(10);
        // The ten stored scores run from P1 100 to P10 1000. The score 550 falls between P5 and
        // P6, so the player's row is the sixth of eleven, at index 5.
        LeaderboardElement[] rows = Rows(Board(server.Url, 550));

        Assert.Equal(11, rows.Length);
        Assert.Equal(new[] { "P10", "01000" }, new[] { Text(rows[0], "name"), Text(rows[0], "score") });
        Assert.Equal(new[] { "6", "00550" }, new[] { Text(rows[5], "index"), Text(rows[5], "score") });
        Assert.True(rows[5].InputField.gameObject.activeSelf);
        Assert.All(rows.Where((r, i) => i != 5), r => Assert.False(r.InputField.gameObject.activeSelf));
        // The name field drops spaces and the exclamation mark but keeps letters, digits,
        // underscore and dot.
        rows[5].InputField.text = "Ma x!_.9";
        Assert.Equal("Max_.9", rows[5].InputField.text);
    }

    [Theory]
    [InlineData("Max", "YOUR_SECRET_KEY", true)]
    [InlineData("Mx", "YOUR_SECRET_KEY", false)]
    [InlineData("Max", "OTHER_KEY", false)]
    public void SubmitStoresANameOfThreeOrMoreWhenTheServerAcceptsTheHash(string name, string key, bool stored)
    {
        using LeaderboardServer server = Server(10);
        LeaderboardSceneHandler handler = Board(server.Url, 550);
        // With a different secretKey, the hash the game sends no longer matches the one the server
        // checks, so the score is not stored.
        Host.SetField(TestGame.Find<DatabaseComunicator>(), "secretKey", key);

        Rows(handler)[5].InputField.text = name;
        handler.Submit();
        // The wait is 5 s when the score should appear and only 1 s when it should not, because
        // that case can only end by timing out.
        Until(() => Get(server.Url + "display").Contains(name + " 550"), stored ? 5 : 1);

        Assert.Equal(stored, Get(server.Url + "display").Contains(name + " 550"));
        // The return-to-menu parent becomes active for names longer than two characters, whether
        // or not the server stored the score.
        Assert.Equal(name.Length > 2, ((GameObject)TestGame.Field(handler, "returnToMenuParent")).activeSelf);
    }

    [Theory]
    [InlineData(true, 3)]
    [InlineData(false, 0)]
    public void AShortOrMissingAnswerShowsTheErrorTextAndNoRows(bool serverRunning, int stored)
    {
        using LeaderboardServer server = Server(stored);
        // A stopped server gives no answer, and three stored scores give a short one. Both cases
        // must show ComunicationError and no rows.
        if (!serverRunning)
        {
            server.Stop();
        }
        LeaderboardSceneHandler handler = Board(server.Url, 550);

        var info = (TMP_Text)TestGame.Field(handler, "infoText");
        Assert.Equal("ComunicationError", info.text);
        Assert.True(info.gameObject.activeInHierarchy);
        Assert.Empty(Rows(handler));
    }

    [Fact]
    public void AShortTopListStillFormatsWithThePlayerAfterIt()
    {
        // Only two top entries and a rank of 2 are given for the score 50, so the player's entry
        // follows them with an empty name.
        var package = new ScoreboardPackage(50, null);
        package.GetTopCallback("P2 200\nP1 100");
        package.GetRankCallback("2");

        Assert.Equal(new[] { "P2", "P1", "" }, package.GetResultFormatted().Select(e => e.Name));
    }

    /// <summary>
    /// A server on a free port holding scores P1 100 .. Pn n*100, each stored with the right hash.
    /// </summary>
    private static LeaderboardServer Server(int scores)
    {
        // Binding to port 0 lets the OS choose a free port. The port is read back and released
        // before the server takes it.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        var server = new LeaderboardServer();
        server.Start(port);
        for (int i = 1; i <= scores; i++)
        {
            // Each hash is the MD5 of name, score and the default key joined with no separators.
            // For example, P3 with 300 hashes "P3300" followed by the key.
            Assert.Equal("OK", Get(server.Url + "addscore?name=P" + i + "&score=" + i * 100 + "&hash=" + LeaderboardServer.Md5Sum("P" + i + i * 100 + LeaderboardServer.DefaultSecretKey)));
        }
        return server;
    }

    /// <summary>
    /// Boots with the leaderboard at url and a score, loads the leaderboard scene and steps until its answers are in.
    /// </summary>
    private static LeaderboardSceneHandler Board(string url, int score)
    {
        TestGame.Boot(null, url);
        TestGame.Find<GameInfo>().AddScore(score);
        TestGame.Load("Leaderboard");
        LeaderboardSceneHandler handler = TestGame.Find<LeaderboardSceneHandler>();
        Until(() => ((ScoreboardPackage)TestGame.Field(handler, "package")).IsDone());
        Host.Step();
        return handler;
    }

    private static void Until(Func<bool> done, double seconds = 5)
    {
        // The loop stops at whichever comes first, the condition or the time limit. It never fails
        // on a timeout, so callers assert afterwards.
        for (var watch = Stopwatch.StartNew(); !done() && watch.Elapsed.TotalSeconds < seconds; Thread.Sleep(10))
        {
            Host.Step();
        }
    }

    /// <summary>
    /// Passing true also finds rows on inactive objects.
    /// </summary>
    private static LeaderboardElement[] Rows(LeaderboardSceneHandler handler) => ((Transform)TestGame.Field(handler, "leaderboardParent")).GetComponentsInChildren<LeaderboardElement>(true);

    private static string Text(LeaderboardElement row, string field) => ((TMP_Text)TestGame.Field(row, field)).text;

    private static string Get(string url) => Client.GetStringAsync(url).Result;
}
