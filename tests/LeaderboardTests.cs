/*
 * Runs the leaderboard screen against a local LeaderboardServer. The constructor starts the server
 * on a free loopback port and points HttpClient.DefaultProxy at it so the game's web requests
 * reach it; Dispose stops it and restores the proxy and the device id. OpenAs opens the board
 * under a typed name and steps frames until the board or a message shows, and Rows reads the
 * ranked rows from it.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using UnityPersian;
using Xunit;

public class LeaderboardTests : IDisposable
{
    readonly WebApplication server;
    readonly IWebProxy systemProxy = HttpClient.DefaultProxy;

    public LeaderboardTests()
    {
        // Binding port 0 lets the system pick a free port, which is read and released for the
        // server to take.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        server = LeaderboardServer.Create(port);
        server.StartAsync().Wait();
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
    }

    public void Dispose()
    {
        server.StopAsync().Wait();
        HttpClient.DefaultProxy = systemProxy;
        Environment.SetEnvironmentVariable("UNITY_DEVICE_ID", null);
    }

    static void OpenAs(string name)
    {
        App.Do("tap GameMenu.UIAct Leaderboard", "wait 0.1", "type " + name);
        // Up to 500 frames wait for the network reply to show either the board or the message
        // panel.
        for (int i = 0; i < 500 && !App.On("BoardBackground") && !App.On("BoardMessage"); i++) EngineHost.Step();
        App.Do("wait 0.1");
    }

    static LeaderClass[] Rows()
    {
        // Rows without a rank text are filler and are left out.
        return App.Find("Rows").GetComponentsInChildren<LeaderClass>().Where(r => r.playerClass.rank != null).ToArray();
    }

    [Fact]
    public void M11_PlayersPostTheirNamesAndSeeTheRankedRowsWithTheirOwnHighlighted()
    {
        App.Launch();
        App.Game();
        App.Shoot(0.8f);
        App.Die();
        App.Do("wait 5", "tap GameMenu.StartGame 0", "wait 0.1");
        // The typed Ali||| must come back as Ali, first with 15; the own row carries a Shadow, the
        // next row shows "-" as its name, and three filler rows remain.
        OpenAs("Ali|||");
        LeaderClass[] rows = Rows();
        Assert.Equal(LeaderboardServer.ListLength, rows.Length);
        Assert.Equal(("1", "Ali", "15"), (rows[0].playerClass.rank.text, rows[0].playerClass.name.text, rows[0].playerClass.score.text));
        Assert.NotNull(rows[0].playerClass.rank.GetComponent<UnityEngine.UI.Shadow>());
        Assert.Equal("-", rows[1].playerClass.name.text);
        Assert.Equal(3, App.Find("Rows").GetComponentsInChildren<LeaderClass>().Count(r => r.playerClass.rank == null));

        // Choosing trophy 2 fetches again; the loop waits until the server string is filled, then
        // the top row shows the Gold sprite.
        App.Do("tap LeaderboardScript.SelectTrophy 2");
        for (int i = 0; i < 500 && gameCenter.leaderboard.mainStringFromServer == string.Empty; i++) EngineHost.Step();
        App.Do("wait 1");
        Assert.Equal("Gold", Rows()[0].playerClass.trophy.sprite.name);

        // A new device id and a fresh launch act as a second player: best score 40 puts Sara above
        // Ali, and only Sara's row is highlighted.
        Environment.SetEnvironmentVariable("UNITY_DEVICE_ID", "second-phone");
        App.Launch();
        gameCenter.bestHighscore = 40;
        OpenAs("Sara");
        rows = Rows();
        Assert.Equal(("Sara", "40", "Ali", "15"), (rows[0].playerClass.name.text, rows[0].playerClass.score.text, rows[1].playerClass.name.text, rows[1].playerClass.score.text));
        Assert.NotNull(rows[0].playerClass.rank.GetComponent<UnityEngine.UI.Shadow>());
        Assert.Null(rows[1].playerClass.rank.GetComponent<UnityEngine.UI.Shadow>());
    }

    [Fact]
    public void M11_TheServersErrorAndAMissingServerShowTheirMessage()
    {
        App.Launch();
        gameCenter.bestHighscore = 15;
        // A blank name is refused and the server's message shows; with the server stopped, a fresh
        // launch gets the connection message instead, both compared after OSBPersianType.Text.
        OpenAs("   ");
        Assert.True(App.On("BoardMessage"));
        Assert.Equal(OSBPersianType.Text(" نام یا امتیاز پذیرفته نشد"), App.Text("BoardMessageText"));

        server.StopAsync().Wait();
        App.Launch();
        gameCenter.bestHighscore = 15;
        OpenAs("Ali");
        Assert.Equal(OSBPersianType.Text("زمان اتصال با اشکال مواجه شدید"), App.Text("BoardMessageText"));
    }
}
