// Stand-in for the game's score server (host scores.example): serves the version list and takes
// leaderboard and e-mail posts, as plain HTTP/1.1 over TcpListener on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class ScoreServer
{
	private const string Host = "scores.example";
	private readonly string m_versionsFile;
	private readonly List<string> m_posts = new List<string>();
	private TcpListener m_listener;

	public ScoreServer(int port, string versionsFile)
	{
		Port = port;
		m_versionsFile = versionsFile;
	}

	/// <summary>
	/// The port listened on; with port 0 the one picked once started.
	/// </summary>
	public int Port { get; private set; }

	/// <summary>
	/// What was posted, as "viewscore.php data=..." (a copy).
	/// </summary>
	public List<string> Posts
	{
		get
		{
			lock (m_posts)
				return new List<string>(m_posts);
		}
	}

	public void Start()
	{
		m_listener = new TcpListener(IPAddress.Loopback, Port);
		m_listener.Start();
		Port = ((IPEndPoint)m_listener.LocalEndpoint).Port;
		Thread thread = new Thread(AcceptLoop);
		thread.IsBackground = true;
		thread.Start();
	}

	public void Stop()
	{
		if (m_listener != null)
			m_listener.Stop();
	}

	private void AcceptLoop()
	{
		TcpListener listener = m_listener;
		while (true)
		{
			TcpClient client;
			try
			{
				client = listener.AcceptTcpClient();
			}
			catch (SocketException)
			{
				return;
			}
			catch (ObjectDisposedException)
			{
				return;
			}
			ThreadPool.QueueUserWorkItem(_ => Handle(client));
		}
	}

	private void Handle(TcpClient client)
	{
		using (client)
		{
			try
			{
				NetworkStream stream = client.GetStream();
				stream.ReadTimeout = 10000;
				string[] request = ReadLine(stream).Split(' ');
				Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
				for (string line = ReadLine(stream); line.Length > 0; line = ReadLine(stream))
				{
					int colon = line.IndexOf(':');
					if (colon > 0)
						headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
				}
				string value;
				int length = 0;
				if (headers.TryGetValue("Content-Length", out value))
					int.TryParse(value, out length);
				if (length > 0 && headers.TryGetValue("Expect", out value) && value.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
					Write(stream, "HTTP/1.1 100 Continue\r\n\r\n");
				byte[] body = new byte[Math.Max(0, length)];
				int read = 0;
				while (read < body.Length)
				{
					int n = stream.Read(body, read, body.Length - read);
					if (n <= 0)
						break;
					read += n;
				}
				headers.TryGetValue("Host", out value);
				string method = request[0];
				string path = request.Length > 1 ? PathOf(request[1], value) : null;
				Respond(stream, method, path, Encoding.UTF8.GetString(body, 0, read));
			}
			catch (IOException)
			{
			}
		}
	}

	/// <summary>
	/// The path of a proxy-form (absolute URI) or origin-form target, null for another host.
	/// </summary>
	private static string PathOf(string target, string hostHeader)
	{
		string host = hostHeader;
		string path = target;
		Uri uri;
		if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && Uri.TryCreate(target, UriKind.Absolute, out uri))
		{
			host = uri.Host;
			path = uri.AbsolutePath;
		}
		else if (!target.StartsWith("/"))
		{
			return null;
		}
		if (host != null)
		{
			int colon = host.LastIndexOf(':');
			if (colon > 0 && !host.EndsWith("]"))
				host = host.Substring(0, colon);
			if (host != Host && host != "127.0.0.1" && host != "localhost")
				return null;
		}
		int query = path.IndexOf('?');
		return query < 0 ? path : path.Substring(0, query);
	}

	private void Respond(NetworkStream stream, string method, string path, string body)
	{
		if (path == null)
		{
			Answer(stream, 404, "Not Found", "text/plain", "Not Found");
			return;
		}
		if (method == "GET" && path.EndsWith("/version_check/dmc2_versions.xml") && File.Exists(m_versionsFile))
		{
			Answer(stream, 200, "OK", "text/xml", File.ReadAllText(m_versionsFile));
			return;
		}
		if (method == "POST" && (path.EndsWith("viewscore.php") || path.EndsWith("update_email.php")))
		{
			bool score = path.EndsWith("viewscore.php");
			string data = FormField(body, "data");
			Console.WriteLine("ScoreServer: " + (score ? "leaderboard" : "e-mail") + " post data=" + data);
			lock (m_posts)
				m_posts.Add((score ? "viewscore.php" : "update_email.php") + " data=" + data);
			Answer(stream, 200, "OK", "text/plain", "OK");
			return;
		}
		Answer(stream, 404, "Not Found", "text/plain", "Not Found");
	}

	private static string FormField(string body, string name)
	{
		foreach (string pair in body.Split('&'))
		{
			int eq = pair.IndexOf('=');
			string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
			if (key == name)
				return eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
		}
		return "";
	}

	private static void Answer(NetworkStream stream, int status, string reason, string contentType, string text)
	{
		byte[] body = Encoding.UTF8.GetBytes(text);
		Write(stream, "HTTP/1.1 " + status + " " + reason + "\r\nContent-Type: " + contentType + "; charset=utf-8\r\nContent-Length: " +
			body.Length + "\r\nConnection: close\r\n\r\n");
		stream.Write(body, 0, body.Length);
		stream.Flush();
	}

	private static void Write(NetworkStream stream, string text)
	{
		byte[] bytes = Encoding.ASCII.GetBytes(text);
		stream.Write(bytes, 0, bytes.Length);
	}

	/// <summary>
	/// One CRLF- or LF-ended line, read byte by byte so the body is left in the stream.
	/// </summary>
	private static string ReadLine(NetworkStream stream)
	{
		StringBuilder line = new StringBuilder();
		while (true)
		{
			int b = stream.ReadByte();
			if (b < 0 || b == '\n')
				break;
			if (b != '\r')
				line.Append((char)b);
		}
		return line.ToString();
	}
}
