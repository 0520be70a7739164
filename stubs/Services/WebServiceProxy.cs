// Replacement for the web-service helper: a real HTTP GET, answered through OnCompleted on a later
// frame with the proxy as sender. The WEB_SERVICE_URL setting (or WebServiceProxy.serviceUrl) names
// where requests go: the path and query of the address asked for are sent there, never to the
// internet. Unset, it is a closed port on this machine, so requests fail.
using System;
using System.Collections;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

public enum EnumWebServiceProxyState { SUCCESS, ERROR }

public class WebServiceProxyResponse
{
	public string text;
}

public class WebServiceProxyResponseArgs : EventArgs
{
	public EnumWebServiceProxyState State;
	public WebServiceProxyResponse Response;
}

public class WebServiceProxy : MonoBehaviour
{
	public static string serviceUrl = Environment.GetEnvironmentVariable("WEB_SERVICE_URL") ?? "http://127.0.0.1:9";

	public event EventHandler<WebServiceProxyResponseArgs> OnCompleted;

	public void GET(string url, float timeoutSeconds, bool useCache)
	{
		StartCoroutine(Request(serviceUrl.TrimEnd('/') + new Uri(url).PathAndQuery, timeoutSeconds));
	}

	IEnumerator Request(string url, float timeoutSeconds)
	{
		HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(timeoutSeconds) };
		Task<string> request = client.GetStringAsync(url);
		while (!request.IsCompleted) yield return null;
		WebServiceProxyResponseArgs args = new WebServiceProxyResponseArgs { State = EnumWebServiceProxyState.ERROR };
		if (request.Status == TaskStatus.RanToCompletion)
		{
			args.State = EnumWebServiceProxyState.SUCCESS;
			args.Response = new WebServiceProxyResponse { text = request.Result };
		}
		client.Dispose();
		if (OnCompleted != null) OnCompleted(this, args);
	}

	public void Dispose() { Destroy(this); }
}
