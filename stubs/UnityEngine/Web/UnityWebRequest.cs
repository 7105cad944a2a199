// Stand-in of the Unity engine: UnityWebRequest and download handlers. Plain implementation, no rendering.
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	public class DownloadHandler
	{
		internal byte[] bytes;
		public string text { get { return bytes == null ? null : System.Text.Encoding.UTF8.GetString(bytes); } }
	}

	public class DownloadHandlerBuffer : DownloadHandler { }

	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		internal UnityWebRequest request;
		public override bool isDone { get { return request.isDone; } }
	}

	public class UnityWebRequest : IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		static CancellationTokenSource all = new CancellationTokenSource();
		internal static int inFlight;
		readonly CancellationTokenSource cts = CancellationTokenSource.CreateLinkedTokenSource(all.Token);
		volatile bool done;
		UnityWebRequestAsyncOperation op;
		string method = "GET";
		byte[] body;

		public string url;
		public DownloadHandler downloadHandler;
		public string error { get; private set; }
		public bool isDone { get { return done; } }

		public UnityWebRequest(string url) { this.url = url; }

		public static UnityWebRequest Get(string uri)
		{
			return new UnityWebRequest(uri) { downloadHandler = new DownloadHandlerBuffer() };
		}

		public static UnityWebRequest Post(string uri, WWWForm formData)
		{
			return new UnityWebRequest(uri) { downloadHandler = new DownloadHandlerBuffer(), method = "POST", body = formData.data };
		}

		public UnityWebRequestAsyncOperation Send()
		{
			if (op != null) return op;
			op = new UnityWebRequestAsyncOperation { request = this };
			string target = MapUrl(url);
			Uri uri;
			if (!Uri.TryCreate(target, UriKind.Absolute, out uri) || !uri.IsLoopback) { Finish(null, "Cannot resolve destination host"); return op; }
			Interlocked.Increment(ref inFlight);
			Task.Run(() => Run(uri));
			return op;
		}

		async Task Run(Uri uri)
		{
			try
			{
				var msg = new HttpRequestMessage(new HttpMethod(method), uri);
				if (body != null)
				{
					msg.Content = new ByteArrayContent(body);
					msg.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
				}
				using (var resp = await client.SendAsync(msg, cts.Token))
				{
					byte[] data = await resp.Content.ReadAsByteArrayAsync(cts.Token);
					int code = (int)resp.StatusCode;
					Finish(data, code >= 400 ? "HTTP/1.1 " + code + " " + resp.ReasonPhrase : null);
				}
			}
			catch (OperationCanceledException) { Finish(null, "Request aborted"); }
			catch (HttpRequestException e) { Finish(null, e.HttpRequestError == HttpRequestError.ConnectionError ? "Cannot connect to destination host" : e.Message); }
			catch (Exception e) { Finish(null, e.Message); }
			finally { Interlocked.Decrement(ref inFlight); }
		}

		void Finish(byte[] data, string err)
		{
			if (done) return;
			error = err;
			if (downloadHandler != null) downloadHandler.bytes = data;
			done = true;
		}

		static string MapUrl(string u)
		{
			string map = Environment.GetEnvironmentVariable("UNITY_URL_MAP");
			if (string.IsNullOrEmpty(map)) return u;
			foreach (string pair in map.Split(','))
			{
				int eq = pair.IndexOf('=');
				if (eq > 0 && u.StartsWith(pair.Substring(0, eq), StringComparison.OrdinalIgnoreCase))
					return pair.Substring(eq + 1) + u.Substring(eq);
			}
			return u;
		}

		public void Dispose()
		{
			cts.Cancel();
			Finish(null, "Request aborted");
		}

		internal static void InternalReset()
		{
			all.Cancel();
			all = new CancellationTokenSource();
		}
	}
}
