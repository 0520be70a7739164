// Stand-in for the geo-IP web service that DetectCountry asks (a server, not rebuilt): a small HTTP
// server on this machine's loopback. For GET /json/ it answers the requester's address and the
// country its table gives for that address ("" when unknown), as JSON.
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

public class GeoIpService
{
	readonly HttpListener listener = new HttpListener();

	/// <summary>Address to (country code, country name).</summary>
	public readonly Dictionary<string, KeyValuePair<string, string>> countries = new Dictionary<string, KeyValuePair<string, string>>();

	public string Url { get; }

	public GeoIpService()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Url = "http://127.0.0.1:" + port + "/";
		listener.Prefixes.Add(Url);
		listener.Start();
		Task.Run(Serve);
	}

	async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try { context = await listener.GetContextAsync(); }
			catch (HttpListenerException) { return; }
			catch (System.ObjectDisposedException) { return; }
			string ip = context.Request.RemoteEndPoint.Address.ToString();
			byte[] body = new byte[0];
			if (context.Request.HttpMethod == "GET" && context.Request.Url.AbsolutePath == "/json/")
			{
				countries.TryGetValue(ip, out KeyValuePair<string, string> country);
				body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(new Dictionary<string, string>
				{
					{ "ip", ip }, { "country_code", country.Key ?? "" }, { "country_name", country.Value ?? "" }
				}));
				context.Response.ContentType = "application/json";
			}
			else context.Response.StatusCode = 404;
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}

	public void Stop() { listener.Close(); }
}
