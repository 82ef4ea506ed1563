// Stand-in for the game's leaderboard server, gameLeaderboard2.php (not the real one): keeps one
// entry per device in memory and answers in the lines LeaderboardScript.LoadLeaderboard reads.
// Start: dotnet run --project stubs/LeaderboardServer -- PORT (it listens on 127.0.0.1:PORT);
// the game reaches it through http_proxy=http://127.0.0.1:PORT.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;

public static class LeaderboardServer
{
    /// <summary>How many ranked players an answer lists at most.</summary>
    public const int ListLength = 20;

    class Entry { public int id; public string name; public int score; public int trophy; }

    public static void Main(string[] args)
    {
        Create(int.Parse(args.Length > 0 ? args[0] : "8080")).Run();
    }

    public static WebApplication Create(int port)
    {
        WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
        builder.WebHost.UseUrls("http://127.0.0.1:" + port);
        WebApplication app = builder.Build();
        Dictionary<string, Entry> byDevice = new Dictionary<string, Entry>();

        app.MapPost("/gameLeaderboard2.php", (HttpRequest request) =>
        {
            IFormCollection form = request.Form;
            string Field(string key) { return form[key].ToString().Replace("#", string.Empty); }
            string name = Field("plyname");
            if (string.IsNullOrWhiteSpace(name) || !int.TryParse(Field("highscore"), out int score))
                return "error : 100 نام یا امتیاز پذیرفته نشد";
            int.TryParse(Field("troghyID"), out int trophy);

            string device = Field("udevice");
            lock (byDevice)
            {
                if (!byDevice.TryGetValue(device, out Entry entry))
                    byDevice[device] = entry = new Entry { id = byDevice.Count + 1 };
                entry.name = name;
                entry.score = score;
                entry.trophy = trophy;

                List<Entry> ranked = byDevice.Values.OrderByDescending(e => e.score).ThenBy(e => e.id).ToList();
                int rank = ranked.IndexOf(entry) + 1;
                IEnumerable<string> rows = ranked.Take(ListLength).Select((e, i) => (i + 1) + "|||" + e.id + "|||" + e.name + "|||" + e.score);
                string player = rank + "|||" + entry.id + "|||" + entry.name + "|||" + entry.score + "|||" + entry.trophy + "|||" + ListLength;
                return string.Join("\n", new[] { player }.Concat(rows));
            }
        });
        return app;
    }
}
