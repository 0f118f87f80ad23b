// Stand-in for the Unity engine's WWW (not the real engine): a real HTTP request on a background task.
using System;
using System.Collections;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient();

		volatile bool done;
		byte[] body = new byte[0];
		string failure;

		public WWW(string url) : this(url, null, null) { }

		public WWW(string url, byte[] postData, Hashtable headers)
		{
			HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
			if (postData != null)
			{
				request.Content = new ByteArrayContent(postData);
				if (headers != null)
					foreach (DictionaryEntry h in headers)
						if (!request.Headers.TryAddWithoutValidation((string)h.Key, (string)h.Value))
							request.Content.Headers.TryAddWithoutValidation((string)h.Key, (string)h.Value);
			}
			Task.Run(() => Send(request));
		}

		async Task Send(HttpRequestMessage request)
		{
			try
			{
				using (HttpResponseMessage response = await client.SendAsync(request))
				{
					body = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				failure = e.Message;
			}
			done = true;
		}

		public bool isDone { get { return done; } }
		public string error { get { return done ? failure : null; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(body); } }

		public Texture2D texture
		{
			get
			{
				// Only the PNG header's width and height are read, and other data gives a 0 by 0
				// texture, where Unity returns its small question-mark image.
				bool png = body.Length >= 24 && body[0] == 0x89 && body[1] == 'P' && body[2] == 'N' && body[3] == 'G';
				return png ? new Texture2D(BigEndian(16), BigEndian(20)) : new Texture2D(0, 0);
			}
		}

		int BigEndian(int at) { return body[at] << 24 | body[at + 1] << 16 | body[at + 2] << 8 | body[at + 3]; }

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }
	}
}
