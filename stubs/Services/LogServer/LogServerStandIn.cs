// Stand-in for the log server that UnitySendLog uploads to (that server is not here): a small TCP server on 127.0.0.1.
// It takes an upload as the uploader sends it (password, app name, header and the log's lines, for the old and then the
// new log, each ended by the uploader's end mark), keeps the last one, prints its size and answers "Received".
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class LogServerStandIn
{
	// the line with which the uploader ends each of its two logs
	const string END_MARK = "ihsd<fjhkugvjböky<vs<vjbknbv<v<öklASD<sdgnsd<fjkny<bjknlsd<jbknv jnx cbj,knasdfjkn";

	static TcpListener _listener;
	static string _lastUpload;

	/// <summary>The text of the last complete upload (null before the first).</summary>
	public static string lastUpload
	{
		get { return Volatile.Read(ref _lastUpload); }
	}

	/// <summary>Starts listening on 127.0.0.1 at the port (0: any free port); answers the port bound.</summary>
	public static int Start(int port)
	{
		Stop();
		TcpListener listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		_listener = listener;
		Thread thread = new Thread(() => _Serve(listener));
		thread.IsBackground = true;
		thread.Start();
		return ((IPEndPoint)listener.LocalEndpoint).Port;
	}

	public static void Stop()
	{
		if (_listener != null)
		{
			_listener.Stop();
			_listener = null;
		}
	}

	static void _Serve(TcpListener listener)
	{
		while (true)
		{
			TcpClient client;
			try
			{
				client = listener.AcceptTcpClient();
			}
			catch (SocketException)
			{
				return; // stopped
			}
			catch (ObjectDisposedException)
			{
				return;
			}

			using (client)
			{
				try
				{
					_Receive(client.GetStream());
				}
				catch (IOException e)
				{
					Console.WriteLine("LogServer: upload broken off: " + e.Message);
				}
			}
		}
	}

	static void _Receive(NetworkStream stream)
	{
		stream.ReadTimeout = 5000;
		StreamReader reader = new StreamReader(stream, Encoding.UTF8);
		StringBuilder upload = new StringBuilder();
		int logsEnded = 0;
		string line;
		while (logsEnded < 2 && (line = reader.ReadLine()) != null)
		{
			if (line == END_MARK)
				logsEnded++;
			else
				upload.AppendLine(line);
		}

		if (logsEnded < 2)
		{
			Console.WriteLine("LogServer: connection closed before the upload ended");
			return;
		}

		Volatile.Write(ref _lastUpload, upload.ToString());
		Console.WriteLine("LogServer: upload of " + upload.Length + " characters received");
		byte[] answer = Encoding.UTF8.GetBytes("Received\n");
		stream.Write(answer, 0, answer.Length);
	}
}
