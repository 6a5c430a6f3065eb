// Stand-in for UnityEngine.WWW: a download from a file:// URL or a loopback http(s) URL (127.0.0.0/8, localhost);
// any other address answers the error "no network here", as these machines have no outside network. Waitable
// with `yield return www`.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : YieldInstruction
	{
		static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false, AllowAutoRedirect = false });
		readonly Task<(byte[] bytes, string error)> download;

		public WWW(string url) { download = Fetch(url); }

		static async Task<(byte[], string)> Fetch(string url)
		{
			try
			{
				var uri = new Uri(url);
				IPAddress ip;
				if (uri.IsFile)
					return (File.ReadAllBytes(uri.LocalPath), null);
				bool loopback = uri.Host == "localhost" || (IPAddress.TryParse(uri.Host, out ip) && IPAddress.IsLoopback(ip));
				if ((uri.Scheme != "http" && uri.Scheme != "https") || !loopback)
					return (new byte[0], "no network here");
				using (HttpResponseMessage answer = await client.GetAsync(uri))
				{
					byte[] body = await answer.Content.ReadAsByteArrayAsync();
					return (body, answer.IsSuccessStatusCode ? null : (int)answer.StatusCode + " " + answer.ReasonPhrase);
				}
			}
			catch (Exception e)
			{
				return (new byte[0], e.Message);
			}
		}

		public bool isDone => download.IsCompleted;
		public string error => isDone ? download.Result.error : null;
		public string text => isDone ? System.Text.Encoding.UTF8.GetString(download.Result.bytes) : "";
		/// <summary>The picture is not decoded here: a blank texture.</summary>
		public Texture2D texture => new Texture2D(2, 2);

		internal override bool KeepWaiting => !isDone;
	}
}
