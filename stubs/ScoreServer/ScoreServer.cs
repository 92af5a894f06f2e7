// Stand-in for the game's score server, which is not rebuilt: it listens on 127.0.0.1 at the
// port given as argument, prints the request line of each request and answers 200 OK with an
// empty body.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

public static class ScoreServer
{
	public static void Main (string[] args) {
		TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
		listener.Start();
		while (true) Console.WriteLine(Answer(listener.AcceptTcpClient()));
	}

	// Reads one request, answers it and returns its request line.
	public static string Answer (TcpClient client) {
		using (client) {
			StreamReader reader = new StreamReader(client.GetStream());
			string requestLine = reader.ReadLine();
			while (!string.IsNullOrEmpty(reader.ReadLine())) {}
			client.GetStream().Write("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"u8);
			return requestLine;
		}
	}
}
