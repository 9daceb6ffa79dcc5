using System;
using System.Net.Sockets;
using System.Net;
using CutLincDiscovery;
using ZalteNex;
using System.IO;
using GarlaZa;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using CLSystemNetworkDefinition;

namespace CLNrt
{
	/// <summary>
	/// Waits for a server activation broadcast on one adapter, then asks that server over TCP for a
	/// length-prefixed reply.
	/// </summary>
	public class CutLincSndClient
	{
		public List<CLDClientDefinition> SND { get; set; }

		private CutLincSndClient() { }

		public CutLincSndClient(string adapter)
		{
			var clh = new CLNetworkHelper();

			/*
			 * while (Client list poll period not expired)
			 * 
			 *  Wait for UDP datagram from Server
			 *  
			 *  When one is available, process it, and break from loop
			 *  
			 *  Connect to the API service at that server
			 *  Exchange a command with the API to read the client list
			 *  Close the TCP session
			 * */

			var macBytes = clh.GetLocalMac(adapter);
			string serverIP = "";

			// Nothing is attempted unless the adapter reports a six-byte MAC.
			if (macBytes.Length == 6)
			{
				serverIP = clh.GetAdapterIP(adapter);
				CLDiscoveryListener udp = new CLDiscoveryListener(IPAddress.Parse(serverIP));

				// From here on, serverIP holds the server's address, not the adapter's. It stays
				// empty if no activation arrives.
				serverIP = "";

				// Polls once a second, up to 30 times, so the wait is about 30 seconds.
				try
				{
				for (var t = 0; t < 30; t++)
				{
					var pack = new byte[1500];

					if (udp.InputPacketQueue.TryDequeue(out pack))
					{
						var ILK = (ENUM_ILK)pack[0];

						if (ILK == ENUM_ILK.CLD_ACTIVATE_DATAGRAM)
						{
							var activation = new CLDActivateNode();

							activation.Compile(pack);

							serverIP = (new IPAddress(activation.ServerAddress)).ToString();

							var client = new TcpClient(serverIP, 48548);

							// The two command bytes go out in separate sends, 0x7E first.
							client.Client.Send(new byte[] { 0x7E }, 1, SocketFlags.None);
							client.Client.Send(new byte[] { 0xDF }, 1, SocketFlags.None);

							byte[] lenBytes = new byte[4];

							if (client.Client.Receive(lenBytes, 4, SocketFlags.None) == 4)
							{
								// The length arrives big-endian. The byte reversal makes
								// BitConverter read it correctly on a little-endian host: 00 00 01
								// 00 gives 256.
								Array.Reverse(lenBytes);

								var len = BitConverter.ToInt32(lenBytes, 0);

								if (len >= 0)
								{
									using (MemoryStream memStream = new MemoryStream())
									{
										var buf = new byte[Math.Min(len, client.ReceiveBufferSize)];
										var remaining = len;
										int read;

										// Reading stops at len bytes or when the peer closes.
										// remaining is nonzero only if the peer closed early.
										while (remaining > 0 && (read = client.Client.Receive(buf, Math.Min(remaining, buf.Length), SocketFlags.None)) > 0)
										{
											memStream.Write(buf, 0, read);
											remaining -= read;
										}

										if (remaining == 0)
										{
											memStream.Seek(0, SeekOrigin.Begin);
											// The server sends its NetworkDevices list through a BinaryFormatter.
											SND = (List<CLDClientDefinition>)new BinaryFormatter().Deserialize(memStream);
										}
									}
								}
							}

							try
							{ client.Close(); }
							catch (Exception e) { }

							break;
						}

						// The first dequeued packet ends the wait even if it is not an activation.
						break;
					}

					System.Threading.Thread.Sleep(1000);
				}
				}
				finally
				{
					udp.Close();
				}
			}
		}
	}
}
