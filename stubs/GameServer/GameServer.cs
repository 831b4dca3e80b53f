// Stand-in for the game's server: an HTTP listener on 127.0.0.1 that answers each API path the client calls
// with the plain JSON file for that path (data/<path>.json), in the shape the client's ResponseData reads
// ({"error":0,"data":{...}}). It records every request it was sent.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServerStandIn
{
	public sealed class Request
	{
		public string Method;
		public string Path;
		public Dictionary<string, string> Form;
		public Dictionary<string, string> Headers;

		public override string ToString() { return Method + " " + Path + (Form.Count == 0 ? "" : " " + string.Join("&", Form.Select(f => f.Key + "=" + f.Value))); }
	}

	public sealed class GameServer : IDisposable
	{
		readonly HttpListener listener = new HttpListener();
		readonly ConcurrentDictionary<string, string> answers = new ConcurrentDictionary<string, string>();
		readonly List<Request> requests = new List<Request>();
		readonly string dataFolder;
		readonly Thread thread;

		/// <summary>The address the client's settings point at, ending in "/".</summary>
		public string Url { get; private set; }

		/// <summary>The requests received so far, in order.</summary>
		public List<Request> Requests { get { lock (requests) return requests.ToList(); } }

		/// <summary>Starts listening on a free port of 127.0.0.1, answering from the data folder beside the program.</summary>
		public GameServer(string dataFolder = null)
		{
			this.dataFolder = dataFolder ?? Path.Combine(AppContext.BaseDirectory, "GameServerData");
			int port = FreePort();
			Url = "http://127.0.0.1:" + port + "/";
			listener.Prefixes.Add(Url);
			listener.Start();
			thread = new Thread(Serve) { IsBackground = true };
			thread.Start();
		}

		static int FreePort()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		/// <summary>Answers the path with this JSON instead of its data file, until Reset.</summary>
		public void Answer(string path, string json) { answers[path.Trim('/')] = json; }

		/// <summary>Forgets the requests and the answers set by Answer.</summary>
		public void Reset()
		{
			answers.Clear();
			lock (requests) requests.Clear();
		}

		void Serve()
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
				Handle(context);
			}
		}

		void Handle(HttpListenerContext context)
		{
			string path = context.Request.Url.AbsolutePath.Trim('/');
			string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
			Request request = new Request
			{
				Method = context.Request.HttpMethod,
				Path = path,
				Form = ParseForm(body),
				Headers = context.Request.Headers.AllKeys.ToDictionary(k => k, k => context.Request.Headers[k]),
			};
			lock (requests) requests.Add(request);
			string json;
			string file = Path.Combine(dataFolder, path.EndsWith(".json") ? path : path + ".json");
			int status = 200;
			if (!answers.TryGetValue(path, out json))
			{
				if (File.Exists(file)) json = File.ReadAllText(file);
				else
				{
					status = 404;
					json = "{\"error\":404,\"error_code\":\"not_found\"}";
				}
			}
			byte[] bytes = Encoding.UTF8.GetBytes(json);
			context.Response.StatusCode = status;
			context.Response.ContentType = "application/json";
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		static Dictionary<string, string> ParseForm(string body)
		{
			Dictionary<string, string> form = new Dictionary<string, string>();
			foreach (string pair in body.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] kv = pair.Split(new[] { '=' }, 2);
				string key = Uri.UnescapeDataString(kv[0].Replace('+', ' '));
				string value = kv.Length > 1 ? Uri.UnescapeDataString(kv[1].Replace('+', ' ')) : string.Empty;
				// a field sent more than once keeps every value, in order
				form[key] = form.ContainsKey(key) ? form[key] + "," + value : value;
			}
			return form;
		}

		public void Dispose()
		{
			listener.Stop();
			listener.Close();
		}
	}
}
