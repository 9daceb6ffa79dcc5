/*
 * Moves text over UDP port 1200 in two directions: StartSender drains LogQueue on a background
 * task and sends each string as one ASCII datagram to the given host, while StartReceiver listens
 * on local port 1200 and pushes each datagram, decoded with the system default encoding, into
 * InputQueue. Both tasks share one CancellationTokenSource, so Stop ends both, and after it no
 * later Start call runs its loop.
 */
using System;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Threading;
using System.Collections.Concurrent;

namespace CLNrt
{
	public class UDPLogClient
	{
		private UdpClient client;
		CancellationToken ct;
		public ConcurrentQueue<string> LogQueue = new ConcurrentQueue<string>();
		public ConcurrentQueue<string> InputQueue = new ConcurrentQueue<string>();
		CancellationTokenSource tokenSource2 = new CancellationTokenSource();

		public UDPLogClient() { }

		public void Stop()
		{
			tokenSource2.Cancel();
		}

		public void StartSender(string remoteIP)
		{
			ct = tokenSource2.Token;

			Task.Run(async () =>
			{
				string signalStr = "";
				var remotePort = 1200;

				ct.ThrowIfCancellationRequested();

				bool moreToDo = true;
				// The client is connected to remoteIP:1200 once, so Send needs no endpoint; a
				// failed send is only written to the console and the loop goes on.
				UdpClient pcudpClient = new UdpClient(remoteIP, remotePort);

				while (moreToDo)
				{
					if (LogQueue.TryDequeue(out signalStr))
					{
						var printStr = signalStr;
						var b = Encoding.ASCII.GetBytes(printStr); 

						try
						{ pcudpClient.Send(b, b.Length); }
						catch (Exception e)
						{ Console.WriteLine(e.ToString()); }
					}

					await Task.Delay(1);
					if (ct.IsCancellationRequested)
					{
						ct.ThrowIfCancellationRequested();
					}
				}
			}, tokenSource2.Token);
		}

		public void StartReceiver(string remoteIP)
		{
			ct = tokenSource2.Token;

			Task.Run(async () =>
			{
				var remotePort = 1200;

				ct.ThrowIfCancellationRequested();

				bool moreToDo = true;

				UdpClient udpClient = new UdpClient(remotePort);
				System.Net.IPEndPoint ep = new System.Net.IPEndPoint(System.Net.IPAddress.Parse(remoteIP), remotePort);

				while (moreToDo)
				{
					try
					{
						var pkt = udpClient.Receive(ref ep);
						var str = System.Text.Encoding.Default.GetString(pkt);
						InputQueue.Enqueue(str);
					}
					catch (Exception e)
					{ Console.WriteLine(e.ToString()); }

					await Task.Delay(1);
					if (ct.IsCancellationRequested)
					{
						ct.ThrowIfCancellationRequested();
					}
				}
			}, tokenSource2.Token);
		}
	}
}
