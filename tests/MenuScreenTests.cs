/*
 * Checks the menu's credits, news and host list against a local HTTP listener. Its address is
 * passed through the GAME_WEB_HOST variable, which Dispose restores before closing the listener.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class MenuScreenTests : SceneTest, IDisposable {
	/// <summary>
	/// Served files are read from the stubs/www folder above the test binaries, by request path.
	/// </summary>
	static readonly string www = Path.Combine(AppContext.BaseDirectory, "../../../../stubs/www");
	readonly string oldHost = Environment.GetEnvironmentVariable("GAME_WEB_HOST");
	HttpListener http;

	public void Dispose () {
		Environment.SetEnvironmentVariable("GAME_WEB_HOST", oldHost);
		if (http != null) http.Close();
	}

	// The game's web host goes to a free port on 127.0.0.1; a server answers there when given a body for each path.
	void Serve (Func<string, string> body) {
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
		// Binding to port 0 only finds a free port number. The listener is stopped so that
		// HttpListener can take that address.
		free.Stop();
		Environment.SetEnvironmentVariable("GAME_WEB_HOST", url);
		// With no body nothing listens on the port, so every web request fails.
		if (body == null) return;
		http = new HttpListener();
		http.Prefixes.Add(url);
		http.Start();
		Task.Run(() => {
			while (true) {
				HttpListenerContext call = http.GetContext();
				byte[] data = Encoding.UTF8.GetBytes(body(call.Request.Url.AbsolutePath));
				call.Response.OutputStream.Write(data, 0, data.Length);
				call.Response.Close();
			}
		});
	}

	static void Until (params string[] texts) {
		// Steps at most 500 frames and stops early once every text shows. The final asserts name
		// any text that is still missing.
		for (int i = 0; i < 500 && !Array.TrueForAll(texts, Shows); i++) Host.Step();
		Assert.All(texts, text => Assert.True(Shows(text), text));
	}

	[Fact]
	public void MenuShowsCreditsNewsAndHostListAndKeepsThePlayerNameAcrossLoads () {
		Serve(path => File.ReadAllText(www + path));
		Load(Levels.Menu);
		GameObject.FindWithTag("PlayerInfo").GetComponent<PlayerInfo>().playerName = "Rex";
		Until("Sam Brightwater", "Latest news:", "Server maintenance on Friday.\n", "Host list retreived.", "127.0.0.1:25000 Test Server\n");
		Load(Levels.Menu);
		// A second menu load must keep a single PlayerInfo, still holding the name set before it.
		Assert.Equal("Rex", Assert.Single(GameObject.FindGameObjectsWithTag("PlayerInfo")).GetComponent<PlayerInfo>().playerName);
	}

	[Fact]
	public void NewsAndHostListShowTheirErrorLineWhenTheWebHostIsDown () {
		Serve(null);
		Load(Levels.Menu);
		Until("There was an error retreiving the news.", "There was an error retreiving the host list.");
	}

	[Fact]
	public void HostListWaitsOutTheRefreshRateAndRefreshInsideItIsIgnored () {
		int calls = 0;
		Serve(path => "hosts " + ++calls);
		Load(() => Make("Menu", Vector3.zero, typeof(SimpleWebList)));
		Host.Run(2);
		// After 2 s the list is still waiting and no request has been made yet.
		Assert.True(Shows("Getting host list...") && calls == 0);
		Until("hosts 1");
		// A refresh one second after the list arrives changes nothing. A refresh two seconds after
		// it fetches again, so the count rises to 2.
		Host.Click("Refresh");
		Host.Run(1);
		Assert.True(Shows("hosts 1"));
		Host.Run(1);
		Host.Click("Refresh");
		Until("hosts 2");
	}
}
