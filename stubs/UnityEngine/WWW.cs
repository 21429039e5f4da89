// Stand-in for the Unity engine's WWW: real HTTP GET via HttpClient (honours http_proxy) and file:// checks, in the background.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public partial class WWW : YieldInstruction
	{
		static readonly HttpClient s_Http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

		readonly string m_Url;
		volatile bool m_Done;
		string m_Error;
		readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>();
		readonly Task m_Fetch;

		public WWW(string url)
		{
			m_Url = url;
			m_Fetch = Task.Run(Fetch);
		}

		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			return new WWW(url);
		}

		async Task Fetch()
		{
			try
			{
				if (m_Url != null && m_Url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				{
					string path = Uri.UnescapeDataString(m_Url.Substring("file://".Length));
					if (!File.Exists(path)) m_Error = "Couldn't open file " + path;
					return;
				}
				using (HttpResponseMessage res = await s_Http.GetAsync(m_Url))
				{
					m_Headers["STATUS"] = "HTTP/" + res.Version + " " + (int)res.StatusCode + " " + res.ReasonPhrase;
					foreach (KeyValuePair<string, IEnumerable<string>> h in res.Headers) m_Headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					foreach (KeyValuePair<string, IEnumerable<string>> h in res.Content.Headers) m_Headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					if ((int)res.StatusCode >= 400) m_Error = (int)res.StatusCode + " " + res.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				m_Error = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
			finally
			{
				m_Done = true;
			}
		}

		// A frame's worth of real time passes for a coroutine waiting on a request, so the simulated
		// clock does not run ahead of the network (a timeout in game seconds means what it says).
		internal override bool KeepWaiting { get { if (!m_Done) m_Fetch.Wait(TimeSpan.FromSeconds(Engine.FrameTime)); return !m_Done; } }

		public string error { get { return m_Done ? m_Error : null; } }
		public Dictionary<string, string> responseHeaders { get { return m_Done ? m_Headers : new Dictionary<string, string>(); } }
	}
}
