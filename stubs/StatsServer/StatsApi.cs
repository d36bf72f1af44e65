// Stand-in for the portal's stats API (stats-api.example): checks each signed stat request, taken over TLS only, and prints it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;

namespace StatsServer
{
	public static class StatsApi
	{
		const string Salt = "@SALT_PLACEHOLDER#!";
		const string Host = "www.stats-api.example";

		// The stand-in's self-signed certificate for Host, written at each start: the game's side trusts it through SSL_CERT_FILE.
		public const string CertificateFile = "stats-api.pem";

		// Starts listening on 127.0.0.1:port (0 = any free port) and serves in the background, as the
		// HTTPS proxy target (CONNECT) that reaches Host. Stopping the returned listener ends the accept loop.
		public static TcpListener Start(int port, TextWriter output)
		{
			X509Certificate2 certificate;
			using (ECDsa key = ECDsa.Create(ECCurve.NamedCurves.nistP256))
			{
				CertificateRequest request = new CertificateRequest("CN=" + Host, key, HashAlgorithmName.SHA256);
				SubjectAlternativeNameBuilder names = new SubjectAlternativeNameBuilder();
				names.AddDnsName(Host);
				request.CertificateExtensions.Add(names.Build());
				certificate = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(30));
			}
			File.WriteAllText(CertificateFile, certificate.ExportCertificatePem());
			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			TextWriter log = TextWriter.Synchronized(output);
			Print(log, "stats stand-in listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + ", certificate in " + Path.GetFullPath(CertificateFile));
			Task.Run(() => AcceptLoop(listener, log, certificate));
			return listener;
		}

		// Lowercase hex SHA-1 of STAT + salt + VALUE + USER + TOKEN (ASCII bytes).
		static string Hash(string stat, string value, string user, string token)
		{
			byte[] digest = SHA1.HashData(Encoding.ASCII.GetBytes(stat + Salt + value + user + token));
			return Convert.ToHexString(digest).ToLowerInvariant();
		}

		static async Task AcceptLoop(TcpListener listener, TextWriter log, X509Certificate2 certificate)
		{
			while (true)
			{
				TcpClient client;
				try { client = await listener.AcceptTcpClientAsync(); }
				catch (Exception) { return; } // listener stopped
				_ = Task.Run(() => Handle(client, log, certificate));
			}
		}

		// A CONNECT opens a TLS tunnel and the request inside it is answered; a request in cleartext is refused.
		static void Handle(TcpClient client, TextWriter log, X509Certificate2 certificate)
		{
			using (client)
			{
				try
				{
					Stream stream = client.GetStream();
					string requestLine = ReadHead(stream);
					string body;
					if (requestLine != null && requestLine.StartsWith("CONNECT "))
					{
						stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 Connection established\r\n\r\n"));
						SslStream tls = new SslStream(stream);
						tls.AuthenticateAsServer(certificate);
						stream = tls;
						body = Answer(ReadHead(stream), log);
					}
					else
						body = Refuse(log, "cleartext", requestLine);
					string status = body == "ok" ? "200 OK" : "403 Forbidden";
					byte[] bodyBytes = Encoding.ASCII.GetBytes(body);
					string head = "HTTP/1.1 " + status + "\r\nContent-Type: text/plain\r\nContent-Length: " + bodyBytes.Length + "\r\nConnection: close\r\n\r\n";
					stream.Write(Encoding.ASCII.GetBytes(head));
					stream.Write(bodyBytes);
					stream.Flush();
				}
				catch (IOException) { } // client went away
			}
		}

		// Reads the request line and skips the headers.
		static string ReadHead(Stream stream)
		{
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			string requestLine = reader.ReadLine();
			string header;
			do { header = reader.ReadLine(); } while (!string.IsNullOrEmpty(header));
			return requestLine;
		}

		// Checks one request line and returns the response body: "ok", "bad hash" or "bad request".
		static string Answer(string requestLine, TextWriter log)
		{
			string[] parts = requestLine == null ? new string[0] : requestLine.Split(' ');
			int q = parts.Length == 3 ? parts[1].IndexOf('?') : -1;
			if (parts.Length != 3 || parts[0] != "GET" || q < 0)
				return Refuse(log, "bad request", requestLine);

			Dictionary<string, string> query = new Dictionary<string, string>();
			foreach (string pair in parts[1].Substring(q + 1).Split('&'))
			{
				int eq = pair.IndexOf('=');
				if (eq > 0)
					query[Uri.UnescapeDataString(pair.Substring(0, eq))] = Uri.UnescapeDataString(pair.Substring(eq + 1));
			}
			string a, p, h;
			query.TryGetValue("a", out a);
			query.TryGetValue("p", out p);
			query.TryGetValue("h", out h);
			string[] f = p == null ? new string[0] : p.Split('|');
			if (a != "stat" || f.Length != 4 || h == null)
				return Refuse(log, "bad request", requestLine);
			if (!string.Equals(h, Hash(f[0], f[1], f[2], f[3]), StringComparison.OrdinalIgnoreCase))
				return Refuse(log, "bad hash", requestLine);

			Print(log, "stat " + f[0] + " " + f[1] + " user " + f[2]);
			return "ok";
		}

		static string Refuse(TextWriter log, string reason, string requestLine)
		{
			Print(log, "refused (" + reason + "): " + requestLine);
			return reason;
		}

		static void Print(TextWriter log, string line)
		{
			lock (log)
			{
				log.WriteLine(line);
				log.Flush();
			}
		}
	}
}
