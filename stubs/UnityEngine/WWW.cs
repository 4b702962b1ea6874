// Plain stand-in of the Unity engine: WWW (real HTTP in the background) and AssetBundle (blank placeholder assets).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// GET, or POST when there is post data (with the given headers). The request runs in the background;
	/// isDone turns true when it has finished, and a coroutine can yield on it. error is null on success,
	/// the status ("404 Not Found") or the failure's message otherwise.
	/// </summary>
	public sealed class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();

		readonly CancellationTokenSource cancel = new CancellationTokenSource();
		volatile bool done;
		byte[] data;
		string failure;
		Dictionary<string, string> headersReceived = new Dictionary<string, string>();
		Texture2D image;
		AssetBundle bundle;

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			Task.Run(() => Fetch(postData, headers));
		}

		public string url { get; private set; }
		public bool isDone { get { return done; } }
		public byte[] bytes { get { return data; } }
		public string error { get { return failure; } }
		/// <summary>The reply's headers, names upper-cased, with "STATUS" holding the status line.</summary>
		public Dictionary<string, string> responseHeaders { get { return headersReceived; } }

		public string text {
			get {
				if (data == null) {
					return null;
				}
				string s = System.Text.Encoding.UTF8.GetString(data);
				return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
			}
		}

		/// <summary>A blank 8x8 texture (nothing is decoded).</summary>
		public Texture2D texture { get { return image ?? (image = new Texture2D(8, 8)); } }

		public AssetBundle assetBundle { get { return done && failure == null ? bundle ?? (bundle = new AssetBundle()) : null; } }

		public void Dispose() { cancel.Cancel(); }


		async Task Fetch(byte[] postData, Dictionary<string, string> headers)
		{
			try {
				using (var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url)) {
					if (postData != null) {
						request.Content = new ByteArrayContent(postData);
						request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
					}
					if (headers != null) {
						foreach (KeyValuePair<string, string> h in headers) {
							if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null) {
								request.Content.Headers.Remove(h.Key);
								request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
							}
						}
					}
					using (HttpResponseMessage response = await client.SendAsync(request, cancel.Token)) {
						var received = new Dictionary<string, string>();
						received["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
						foreach (var h in response.Headers) {
							received[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
						}
						foreach (var h in response.Content.Headers) {
							received[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
						}
						data = await response.Content.ReadAsByteArrayAsync(cancel.Token);
						headersReceived = received;
						if (!response.IsSuccessStatusCode) {
							failure = (int)response.StatusCode + " " + response.ReasonPhrase;
						}
					}
				}
			} catch (Exception e) {
				failure = e.Message;
				data = data ?? new byte[0];
			} finally {
				done = true;
			}
		}
	}

	/// <summary>A downloaded bundle: each asset asked for is a blank placeholder named after it.</summary>
	public sealed class AssetBundle : Object
	{
		readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		/// <summary>
		/// A GameObject placeholder (no components beyond its Transform) that stays out of the scene until
		/// instantiated; any other type is a blank object of that type. The same name gives the same asset.
		/// </summary>
		public Object Load(string name, Type type)
		{
			Object asset;
			if (!loaded.TryGetValue(name, out asset) || asset == null) {
				if (type == null || type == typeof(GameObject)) {
					asset = new GameObject(name) { isAsset = true };
				} else {
					asset = (Object)Activator.CreateInstance(type, true);
					asset.name = name;
				}
				loaded[name] = asset;
			}
			return asset;
		}
	}
}
