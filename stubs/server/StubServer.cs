// Stand-in for the game's web server (www.games.example, outside code): a small static file server on
// 127.0.0.1 serving the files of a folder by URL path (the query is ignored), 404 for anything else.
// The player starts it with --server [port]; the WWW stand-in sends the game's requests to its Url.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class StubServer
{
	private readonly string folder;
	private readonly TcpListener listener;

	public string Url { get; private set; }

	private StubServer(string folder, int port)
	{
		this.folder = Path.GetFullPath(folder);
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
	}

	// port 0: the system picks a free port
	public static StubServer Start(string folder, int port)
	{
		StubServer server = new StubServer(folder, port);
		Thread thread = new Thread(server.AcceptLoop);
		thread.IsBackground = true;
		thread.Start();
		return server;
	}

	public void Stop()
	{
		listener.Stop();
	}

	private void AcceptLoop()
	{
		while (true) {
			TcpClient client;
			try {
				client = listener.AcceptTcpClient();
			} catch (SocketException) {
				return;
			} catch (ObjectDisposedException) {
				return;
			}
			ThreadPool.QueueUserWorkItem(_ => Serve(client));
		}
	}

	private void Serve(TcpClient client)
	{
		using (client) {
			try {
				NetworkStream stream = client.GetStream();
				StreamReader reader = new StreamReader(stream, Encoding.ASCII);
				string requestLine = reader.ReadLine();
				string line;
				while ((line = reader.ReadLine()) != null && line != "") {
				}
				string[] parts = (requestLine ?? "").Split(' ');
				string path = parts.Length >= 2 ? parts[1].Split('?')[0] : "";
				byte[] body = ReadFile(path);
				string head;
				if (body == null) {
					body = Encoding.UTF8.GetBytes("404 Not Found");
					head = "HTTP/1.1 404 Not Found\r\nContent-Type: text/plain\r\n";
				} else {
					head = "HTTP/1.1 200 OK\r\nContent-Type: " + (path.EndsWith(".txt") ? "text/plain; charset=utf-8" : "application/octet-stream") + "\r\n";
				}
				head += "Content-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
				byte[] headBytes = Encoding.ASCII.GetBytes(head);
				stream.Write(headBytes, 0, headBytes.Length);
				stream.Write(body, 0, body.Length);
			} catch (IOException) {
			}
		}
	}

	// the file of the folder at the URL path, or null
	private byte[] ReadFile(string urlPath)
	{
		string file = Path.GetFullPath(Path.Combine(folder, Uri.UnescapeDataString(urlPath).TrimStart('/')));
		if (!file.StartsWith(folder + Path.DirectorySeparatorChar) || !File.Exists(file)) {
			return null;
		}
		return File.ReadAllBytes(file);
	}
}
