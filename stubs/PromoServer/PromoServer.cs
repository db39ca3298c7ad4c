// Stand-in for the game's promo server: not the real one. On loopback, as the http_proxy of the game's requests, it
// answers the promo list at any address and the blank placeholder promo.png at its image address.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class PromoServer
{
	public static void Main(string[] args)
	{
		Start(int.Parse(args[0]));
		Thread.Sleep(Timeout.Infinite);
	}

	public static int Start(int port)
	{
		var listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		var image = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "promo.png"));
		new Thread(() =>
		{
			while (true)
			{
				using var client = listener.AcceptTcpClient();
				var stream = client.GetStream();
				var reader = new StreamReader(stream);
				var request = reader.ReadLine();
				while (!string.IsNullOrEmpty(reader.ReadLine()))
				{
				}
				var body = request.Contains("/promo.png ") ? image : Encoding.UTF8.GetBytes("http://promo.example/promo.png,https://store.example/promo");
				stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
				stream.Write(body);
			}
		}) { IsBackground = true }.Start();
		return ((IPEndPoint)listener.LocalEndpoint).Port;
	}
}
