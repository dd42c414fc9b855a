// Stand-in for the Unity engine: WWW, a real HTTP GET done at once (`yield return www` resumes next frame), with the
// game's time in a Game-Time header.
using System;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public sealed class WWW : IDisposable
	{
		static HttpClient client = CreateClient();

		string body = "";
		string failure;

		static HttpClient CreateClient()
		{
			HttpClient c = new HttpClient();
			c.Timeout = TimeSpan.FromSeconds(30);
			return c;
		}

		public WWW(string url)
		{
			try
			{
				// The game's time goes with each request, so that a server can time what it runs by the game's clock.
				HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, url);
				request.Headers.Add("Game-Time", Time.now.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
				HttpResponseMessage response = client.SendAsync(request).GetAwaiter().GetResult();
				byte[] data = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				body = Encoding.UTF8.GetString(data);
				if (!response.IsSuccessStatusCode)
				{
					failure = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				Exception inner = e.InnerException != null ? e.InnerException : e;
				failure = inner.Message;
			}
		}

		// null when the request succeeded.
		public string error { get { return failure; } }
		public string text { get { return body; } }

		// The request is done at once and holds nothing afterwards: nothing to release.
		public void Dispose()
		{
		}
	}
}
