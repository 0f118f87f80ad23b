// Stand-in for the game's own receipt-verification server (not rebuilt): a local listener that refuses every receipt.
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;

public static class ReceiptServer
{
	public const string Refusal = "{\"status_code\":\"002\"}";
	public static readonly List<string> requests = new List<string>();
	static string url;

	static ReceiptServer()
	{
		EngineHost.Resetting += () =>
		{
			lock (requests)
				requests.Clear();
		};
	}

	public static string Start()
	{
		lock (requests)
		{
			if (url != null)
				return url;
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			url = "http://127.0.0.1:" + port + "/";
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add(url);
			listener.Start();
			Task.Run(() => serve(listener));
			return url;
		}
	}

	static async Task serve(HttpListener listener)
	{
		while (true)
		{
			HttpListenerContext context = await listener.GetContextAsync();
			string body = new StreamReader(context.Request.InputStream).ReadToEnd();
			lock (requests)
				requests.Add(body);
			byte[] answer = Encoding.UTF8.GetBytes(Refusal);
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(answer, 0, answer.Length);
			context.Response.Close();
		}
	}
}
