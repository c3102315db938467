using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>An HTTP server on 127.0.0.1 that answers each path as the test sets it and records requests.</summary>
public static class Server
{
	public static readonly Dictionary<string, (int status, string body)> Answers = new Dictionary<string, (int, string)>();
	public static readonly List<string> Requests = new List<string>();
	public static readonly string Url;

	static Server()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		var listener = new HttpListener();
		listener.Prefixes.Add(Url + "/");
		listener.Start();
		Task.Run(() =>
		{
			while (true)
			{
				var ctx = listener.GetContext();
				string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
				lock (Requests) Requests.Add(ctx.Request.HttpMethod + " " + ctx.Request.Url.PathAndQuery + " " + body);
				var answer = Answers.TryGetValue(ctx.Request.Url.AbsolutePath, out var a) ? a : (404, "");
				ctx.Response.StatusCode = answer.Item1;
				var bytes = System.Text.Encoding.UTF8.GetBytes(answer.Item2);
				ctx.Response.OutputStream.Write(bytes);
				ctx.Response.Close();
			}
		});
	}
}

/// <summary>Each test starts from a fresh launch of the example host, on simulated time.</summary>
public abstract class GameTest
{
	protected readonly StringWriter log = new StringWriter();

	protected GameTest()
	{
		Engine.Reset();
		Engine.sceneBuilder = Host.Load;
		Screen.width = 720;
		Screen.height = 1280;
		Application.systemLanguage = SystemLanguage.English;
		UnityEngine.Random.InitState(7);
		Server.Answers.Clear();
		lock (Server.Requests) Server.Requests.Clear();
		Environment.SetEnvironmentVariable("HTTP_BASE_URL", Server.Url);
		Console.SetOut(log);
	}

	protected static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
	protected static bool Active(string name) { return GameObject.Find(name) != null; }
	protected bool Logged(string text) { return log.ToString().Contains(text); }

	protected static void Title()
	{
		SceneManager.LoadScene("Title");
		Engine.Run(1);
	}

	/// <summary>From Title through its Start button to the first order on screen.</summary>
	protected static GameController Round()
	{
		Title();
		Host.Command("start");
		Engine.Run(2.5f);
		Host.Command("tap");
		Engine.Run(4);
		return Find<GameController>("GameController");
	}

	/// <summary>The cake numbers the order on screen asks for, read from its sprites as a player would.</summary>
	protected static List<int> Order()
	{
		return Enumerable.Range(0, 8).Select(i => Find<Image>("order" + i)).Where(img => img.enabled)
			.Select(img => img.sprite.name[4] - '0').ToList();
	}

	/// <summary>Taps every cake of the order on screen.</summary>
	protected static void TapOrder()
	{
		foreach (int cake in Order()) Host.Command("cake", cake.ToString());
	}

	/// <summary>Taps every cake of the order on screen, then waits for the next order.</summary>
	protected static void ClearOrder()
	{
		TapOrder();
		Engine.Run(1.2f);
	}

	/// <summary>Clears orders until done says so, 40 at the most.</summary>
	protected static void ClearOrdersUntil(Func<bool> done)
	{
		for (int i = 0; i < 40 && !done(); i++) ClearOrder();
	}
}
