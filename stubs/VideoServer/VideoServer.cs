// Stand-in for the game's own web server (the video list and its thumbnails): serves the files of a
// folder on a loopback port for any host name. With http_proxy=http://127.0.0.1:PORT the game's fixed
// http address reaches it: requests then come in proxy form (GET http://host/path), and the host part
// is ignored.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public sealed class VideoServer : IDisposable
{
	private readonly TcpListener listener;
	private readonly string folder;

	public int Port { get; private set; }
	/// <summary>Where each request is printed, if set.</summary>
	public TextWriter Log;

	/// <summary>Serves the folder on 127.0.0.1:port; port 0 takes a free one.</summary>
	public VideoServer(string folder, int port)
	{
		this.folder = Path.GetFullPath(folder);
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Port = ((IPEndPoint)listener.LocalEndpoint).Port;
		Task.Run(Accept);
	}

	private async Task Accept()
	{
		while (true)
		{
			TcpClient client;
			try
			{
				client = await listener.AcceptTcpClientAsync();
			}
			catch (Exception)
			{
				return;
			}
			_ = Task.Run(() => Serve(client));
		}
	}

	private void Serve(TcpClient client)
	{
		using (client)
		using (NetworkStream stream = client.GetStream())
		{
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			string[] request = (reader.ReadLine() ?? "").Split(' ');
			while (!string.IsNullOrEmpty(reader.ReadLine()))
			{
			}
			// Proxy form or plain path alike: only the URL's path names the file.
			string path = new Uri(new Uri("http://any/"), request.Length > 1 ? request[1] : "/").AbsolutePath;
			string file = Path.GetFullPath(Path.Combine(folder, Uri.UnescapeDataString(path).TrimStart('/')));
			bool found = file.StartsWith(folder + Path.DirectorySeparatorChar) && File.Exists(file);
			byte[] body = found ? File.ReadAllBytes(file) : Encoding.ASCII.GetBytes("Not Found");
			string status = found ? "200 OK" : "404 Not Found";
			byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
			stream.Write(head, 0, head.Length);
			stream.Write(body, 0, body.Length);
			if (Log != null)
			{
				Log.WriteLine(request[0] + " " + path + " " + status);
			}
		}
	}

	public void Dispose()
	{
		listener.Stop();
	}
}
