// Stand-in for the tester SDK's TFTP client: a read request (RFC 1350) over UDP.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Ixvotor.Core.Communicate.Tftp
{
    public enum TftpTransferMode { NetAscii }

    public class TftpClientChannel
    {
        private const int Port = 69;
        private const int BlockSize = 512;
        private const byte Data = 3, Ack = 4, Error = 5;
        private static readonly TimeSpan AnswerTime = TimeSpan.FromSeconds(5);
        private readonly IPAddress address;

        public TftpClientChannel(string ip)
        {
            address = IPAddress.Parse(ip);
        }

        /// <summary>
        /// Reads remoteFile from the server and writes it to localPath, acknowledging each block
        /// until a block shorter than 512 bytes ends the file. In NetAscii mode the wire's CR LF
        /// becomes this machine's newline. An error packet, or no answer, throws.
        /// </summary>
        public void Download(string remoteFile, string localPath, TftpTransferMode mode, CancellationToken cancellationToken)
        {
            using var udp = new UdpClient(address.AddressFamily);
            byte[] request = new byte[] { 0, 1 }.Concat(Encoding.ASCII.GetBytes(remoteFile + "\0" + mode.ToString().ToLowerInvariant() + "\0")).ToArray();
            udp.Send(request, request.Length, new IPEndPoint(address, Port));
            var file = new MemoryStream();
            ushort expected = 1;
            bool last = false;
            while (!last)
            {
                UdpReceiveResult answer = Receive(udp, cancellationToken);
                byte[] packet = answer.Buffer;
                ushort opcode = Number(packet, 0);
                if (opcode == Error)
                {
                    throw new IOException(string.Format("TFTP error {0}: {1}", Number(packet, 2), Encoding.ASCII.GetString(packet, 4, packet.Length - 4).TrimEnd('\0')));
                }
                if (opcode != Data)
                {
                    throw new IOException("Unexpected TFTP packet " + opcode);
                }
                ushort block = Number(packet, 2);
                if (block == expected)
                {
                    file.Write(packet, 4, packet.Length - 4);
                    expected++;
                    last = packet.Length - 4 < BlockSize;
                }
                // A repeated block is acknowledged again, so the server stops resending it.
                udp.Send(new byte[] { 0, Ack, packet[2], packet[3] }, 4, answer.RemoteEndPoint);
            }
            string text = Encoding.Latin1.GetString(file.ToArray()).Replace("\r\n", Environment.NewLine).Replace("\r\0", "\r");
            File.WriteAllText(localPath, text, Encoding.Latin1);
        }

        private UdpReceiveResult Receive(UdpClient udp, CancellationToken cancellationToken)
        {
            using var wait = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            wait.CancelAfter(AnswerTime);
            try
            {
                return udp.ReceiveAsync(wait.Token).AsTask().GetAwaiter().GetResult();
            }
            catch (OperationCanceledException) when (!cancellationToken.IsCancellationRequested)
            {
                throw new TimeoutException("No TFTP answer from " + address);
            }
        }

        private static ushort Number(byte[] packet, int offset) => (ushort)(packet[offset] << 8 | packet[offset + 1]);
    }
}
