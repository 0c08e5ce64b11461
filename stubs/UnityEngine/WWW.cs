// Stands in for Unity's UnityEngine.WWW and WWWForm: real HTTP (GET, or POST with a form) in the background.
// Setting PUMPKIN_SERVER (a base URL such as http://127.0.0.1:8089) sends every request for the game's
// server host (www.games.example, of URLs.cs) there, same path and query. Each frame starts once the
// requests under way have answered (up to 30 s), as a nearby server answers within a frame: runs repeat.
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
	}

	public class WWW : System.IDisposable
	{
		private const string GameServerHost = "www.games.example";

		private static readonly HttpClient client = new HttpClient { Timeout = System.TimeSpan.FromSeconds(30) };
		private static readonly List<Task> pending = new List<Task>();

		private readonly CancellationTokenSource cancel = new CancellationTokenSource();
		private volatile bool done;
		private byte[] data = new byte[0];
		private string err;

		public string url { get; private set; }

		public WWW(string url) : this(url, null)
		{
		}

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			Task task = Run(form);
			lock (pending)
			{
				pending.Add(task);
			}
		}

		public bool isDone
		{
			get { return done; }
		}

		public float progress
		{
			get { return done ? 1f : 0f; }
		}

		public string error
		{
			get { return done ? err : null; }
		}

		public byte[] bytes
		{
			get { return done ? data : new byte[0]; }
		}

		public string text
		{
			get { return new StreamReader(new MemoryStream(bytes), Encoding.UTF8, true).ReadToEnd(); }
		}

		public Texture2D texture
		{
			get { return Resources.PngTexture(bytes); }
		}

		public void Dispose()
		{
			cancel.Cancel();
		}

		private async Task Run(WWWForm form)
		{
			try
			{
				HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, Redirect(url));
				if (form != null)
				{
					request.Content = new FormUrlEncodedContent(new KeyValuePair<string, string>[0]);
				}
				using (HttpResponseMessage response = await client.SendAsync(request, cancel.Token))
				{
					data = await response.Content.ReadAsByteArrayAsync(cancel.Token);
					if (!response.IsSuccessStatusCode)
					{
						err = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (System.Exception e)
			{
				err = e.Message;
			}
			done = true;
		}

		private static string Redirect(string url)
		{
			string server = System.Environment.GetEnvironmentVariable("PUMPKIN_SERVER");
			System.Uri uri = new System.Uri(url);
			if (!string.IsNullOrEmpty(server) && uri.Host == GameServerHost)
			{
				return server.TrimEnd('/') + uri.PathAndQuery;
			}
			return url;
		}

		// called by the engine at the start of a frame
		internal static void WaitPending()
		{
			Task[] tasks;
			lock (pending)
			{
				tasks = pending.ToArray();
				pending.Clear();
			}
			Task.WaitAll(tasks, System.TimeSpan.FromSeconds(30));
		}
	}
}
