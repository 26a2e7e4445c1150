using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Xunit;

// Runs against the CDN stand-in, started here as the README starts it.
public class CrossPromotionTests : IDisposable
{
	/// <summary>
	/// Resolved from the test binaries' folder, so it holds only while the build output sits four
	/// folders below the one holding stubs.
	/// </summary>
	static readonly string Cdn = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../stubs/cdn"));
	readonly List<string> requests = new List<string>();
	Process server;

	void Serve(string root)
	{
		// Port 0 lets the system pick a free port, which is read back and then released for the
		// Python server to bind.
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		server = Process.Start(new ProcessStartInfo("python3", $"{root}/serve.py {port}") { RedirectStandardError = true });
		server.ErrorDataReceived += (_, e) => { lock (requests) requests.Add(e.Data ?? ""); };
		server.BeginErrorReadLine();
		// Polls up to 50 times, 100 ms apart, for about five seconds in all, until the server
		// accepts a connection.
		for (int i = 0; i < 50; i++)
			try
			{
				new TcpClient("127.0.0.1", port).Dispose();
				break;
			}
			catch (SocketException)
			{
				System.Threading.Thread.Sleep(100);
			}
		HttpClient.DefaultProxy = new WebProxy($"http://127.0.0.1:{port}");
	}

	public void Dispose()
	{
		server?.Kill();
		server?.WaitForExit();
		HttpClient.DefaultProxy = new WebProxy();
	}

	// A copy of the CDN in the user's data folder that serves this list and no image.
	static string CdnWithList(string list)
	{
		// The copy lives under Game.DataPath, the current user's data folder, and holds the list
		// alone, so every image fetched from it fails.
		var peizhi = Directory.CreateDirectory(Path.Combine(Game.DataPath, "cdn", "Tuijian", "peizhi")).FullName;
		File.WriteAllText(Path.Combine(peizhi, "recommd_Android.json"), list);
		File.Copy(Path.Combine(Cdn, "serve.py"), Path.Combine(Game.DataPath, "cdn", "serve.py"), true);
		return Path.Combine(Game.DataPath, "cdn");
	}

	static string[] Opened() => Regex.Matches(Game.Log, @"^open market://details\?id=com\.example\.(\w+)", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToArray();

	[Fact]
	public void AdButtonShowsAnotherGameFromTheCdnAndOpensItsStoreLink()
	{
		Game.Start();
		Game.Do("wait 2", "click Ad");
		Assert.Empty(Opened());
		// An image that fails to download is neither cached nor shown; the next start fetches it.
		Serve(CdnWithList(File.ReadAllText(Path.Combine(Cdn, "Tuijian", "peizhi", "recommd_Android.json"))));
		Game.Start(false);
		Game.Do("wait 2", "click Ad");
		Assert.Empty(Opened());
		Assert.Empty(Directory.GetFiles(Path.Combine(Game.DataPath, "ImageCache")));
		Dispose();
		requests.Clear();
		Serve(Cdn);
		Game.Start(false);
		Game.Do("wait 2", "click Ad");
		var cached = Directory.GetFiles(Path.Combine(Game.DataPath, "ImageCache")).Select(Path.GetFileName).ToArray();
		var game = Assert.Single(Opened());
		Assert.NotEqual("loopdrive", game);
		Assert.Equal(new[] { game + "_banner.png" }, cached);
		Game.Start(false);
		Game.Do("wait 2");
		// requests was cleared before this server started, so one match across two starts means
		// the restart took the banner from ImageCache and did not download it again.
		lock (requests)
			Assert.Single(requests, r => r.Contains(cached[0]));
	}

	[Fact]
	public void RefreshNeverPicksItsOwnGameAndFollowsTheWeights()
	{
		Serve(Cdn);
		Game.Start();
		Game.Do("wait 2");
		var init = Game.Get<BRATALORGamesInit>("CYYGAMES_INIT");
		var picks = Enumerable.Range(0, 10000).Select(_ => init.OnRefresh().gameKey).ToLookup(k => k);
		Assert.Empty(picks["loopdrive"]);
		// Out of 10000 draws these ranges centre on 1000, 3000 and 6000, so the list's weights
		// must give shares near 10, 30 and 60 percent.
		Assert.InRange(picks["skyhop"].Count(), 700, 1300);
		Assert.InRange(picks["reefdiver"].Count(), 2600, 3400);
		Assert.InRange(picks["tilestack"].Count(), 5400, 6600);
	}

	[Fact]
	public void AListThatFailsToParseLeavesTheSavedListInUse()
	{
		Serve(Cdn);
		Game.Start();
		Game.Do("wait 2");
		Dispose();
		Serve(CdnWithList("{ not json"));
		Game.Start(false);
		Game.Do("wait 2");
		Assert.Contains(requests, r => r.Contains("recommd_Android.json"));
		Assert.NotNull(Game.Get<BRATALORGamesInit>("CYYGAMES_INIT").OnRefresh());
	}
}
