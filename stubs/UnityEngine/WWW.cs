// Stand-in for Unity's WWW and WWWForm, not a rebuild of them: a real HTTP request through HttpClient,
// finished when the constructor returns. HTTP_BASE_URL, when set, takes the place of the scheme and host
// of every http(s) URL, so that requests stay on this machine. A local path or file:// URL is read from disk.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	public class WWW : IDisposable
	{
		private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public string error { get; private set; }
		private byte[] bytes = new byte[0];
		public bool isDone { get { return true; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { return new Texture2D { png = bytes }; } }

		public WWW(string url, WWWForm form = null)
		{
			try
			{
				var uri = new Uri(url, UriKind.RelativeOrAbsolute);
				if (!uri.IsAbsoluteUri || uri.IsFile) { bytes = File.ReadAllBytes(uri.IsAbsoluteUri ? uri.LocalPath : url); return; }
				string baseUrl = Environment.GetEnvironmentVariable("HTTP_BASE_URL");
				if (!string.IsNullOrEmpty(baseUrl)) uri = new Uri(baseUrl.TrimEnd('/') + uri.PathAndQuery);
				var request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, uri);
				if (form != null) request.Content = new FormUrlEncodedContent(form.fields);
				var response = client.Send(request);
				bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e) { error = e.Message; }
		}

		public void Dispose() { bytes = new byte[0]; }
	}
}
