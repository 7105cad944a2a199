// Stand-in of the Unity engine: WWWForm (url-encoded form) and WWW.EscapeURL. Plain implementation, no rendering.
using System.Net;
using System.Text;

namespace UnityEngine
{
	public class WWWForm
	{
		readonly StringBuilder sb = new StringBuilder();

		public void AddField(string fieldName, string value)
		{
			if (sb.Length > 0) sb.Append('&');
			sb.Append(WebUtility.UrlEncode(fieldName)).Append('=').Append(WebUtility.UrlEncode(value));
		}

		public byte[] data { get { return Encoding.UTF8.GetBytes(sb.ToString()); } }
	}

	public class WWW
	{
		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}
}
