// Stand-in for the house-ad server that houseadnew asks. It listens on 127.0.0.1 as an HTTP proxy,
// so http_proxy=http://127.0.0.1:PORT points the unchanged game at it, and answers for any host:
// md.request.php gives x-vg-CLICKURL-vg-IMAGEURL, CLICKURL&givelink=1 gives the link to open, and
// IMAGEURL is a blank banner PNG. Arguments: [port, default 8085] [link, default a market:// link].
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class AdServer
{
	public static void Main(string[] args)
	{
		TcpListener listener = Start(args.Length > 0 ? int.Parse(args[0]) : 8085, args.Length > 1 ? args[1] : "market://details?id=house.ad");
		Console.WriteLine("ad server on http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
		Thread.Sleep(Timeout.Infinite);
	}

	/// <summary>Starts serving in the background; port 0 takes a free one.</summary>
	public static TcpListener Start(int port, string link)
	{
		byte[] banner = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "banner.png"));
		TcpListener listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Thread accept = new Thread(() =>
		{
			while (true)
			{
				TcpClient client;
				try { client = listener.AcceptTcpClient(); }
				catch (SocketException) { return; }
				ThreadPool.QueueUserWorkItem(_ => Serve(client, link, banner));
			}
		});
		accept.IsBackground = true;
		accept.Start();
		return listener;
	}

	static void Serve(TcpClient client, string link, byte[] banner)
	{
		using (client)
		using (NetworkStream stream = client.GetStream())
		{
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			string[] request = (reader.ReadLine() ?? "").Split(' ');
			while (!string.IsNullOrEmpty(reader.ReadLine())) { }
			Uri uri;
			if (request.Length < 2 || !Uri.TryCreate(request[1], UriKind.Absolute, out uri)) uri = new Uri("http://localhost/");
			string here = "http://" + uri.Authority;
			byte[] body = null;
			string type = "text/plain";
			if (uri.AbsolutePath.EndsWith("/md.request.php")) body = Encoding.UTF8.GetBytes("x-vg-" + here + "/click?ad=1-vg-" + here + "/banner.png");
			else if (uri.AbsolutePath == "/click" && uri.Query.Contains("givelink=1")) body = Encoding.UTF8.GetBytes(link);
			else if (uri.AbsolutePath == "/banner.png") { body = banner; type = "image/png"; }
			Console.WriteLine("ad server: " + uri + (body == null ? " 404" : " 200"));
			string head = (body == null ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK") + "\r\nContent-Type: " + type +
				"\r\nContent-Length: " + (body == null ? 0 : body.Length) + "\r\nConnection: close\r\n\r\n";
			byte[] headBytes = Encoding.ASCII.GetBytes(head);
			stream.Write(headBytes, 0, headBytes.Length);
			if (body != null) stream.Write(body, 0, body.Length);
		}
	}
}
