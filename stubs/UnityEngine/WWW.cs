// Stand-in for the Unity engine's networking (WWW, WWWForm): real HTTP calls, finished between frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public Hashtable headers { get; } = new Hashtable { { "Content-Type", "application/x-www-form-urlencoded" } };

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty)); }

		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

		public byte[] data
		{
			get
			{
				return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value))));
			}
		}
	}

	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task task;
		readonly int startFrame = Time.frameCount;
		byte[] responseBytes = new byte[0];

		public WWW(string url) : this(url, null, (Dictionary<string, string>)null) { }

		public WWW(string url, WWWForm form) : this(url, form.data, form.headers.Cast<DictionaryEntry>().ToDictionary(e => e.Key.ToString(), e => e.Value.ToString())) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData, headers, -1) { }

		WWW(string url, byte[] postData, Dictionary<string, string> headers, int cacheVersion)
		{
			this.url = url;
			task = Send(url, postData, headers ?? new Dictionary<string, string>(), cacheVersion);
			lock (Host.pendingRequests) Host.pendingRequests.Add(task);
		}

		async Task Send(string url, byte[] postData, Dictionary<string, string> headers, int cacheVersion)
		{
			try
			{
				HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (postData != null)
				{
					request.Content = new ByteArrayContent(postData);
				}
				foreach (KeyValuePair<string, string> header in headers)
				{
					if (header.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
					{
						if (request.Content != null) request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
					}
					else
					{
						request.Headers.TryAddWithoutValidation(header.Key, header.Value);
					}
				}
				using (HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false))
				{
					responseBytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					responseHeaders = response.Headers.Concat(response.Content.Headers).ToDictionary(h => h.Key.ToUpperInvariant(), h => string.Join(",", h.Value));
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
					else if (cacheVersion >= 0)
					{
						Caching.Add(url, cacheVersion);
						assetBundle = Host.MakeBundle(url);
					}
				}
			}
			catch (Exception e)
			{
				error = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
		}

		public string url { get; private set; }
		/// <summary>Done from the frame after the one that sent it, as the engine finishes a download between frames.</summary>
		public bool isDone { get { return task.IsCompleted && Time.frameCount > startFrame; } }
		public string error { get; private set; }
		public byte[] bytes { get { return isDone ? responseBytes : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public Dictionary<string, string> responseHeaders { get; private set; } = new Dictionary<string, string>();
		public AssetBundle assetBundle { get; internal set; }

		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			return new WWW(url, null, null, version);
		}

		public void Dispose() { }
	}
}
