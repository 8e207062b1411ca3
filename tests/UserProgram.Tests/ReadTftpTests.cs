/*
 * Runs a real TFTP server on the loopback address over a temporary folder, then checks that
 * ReadTftp downloads the InitValue file from it, throws when the file is missing, and turns a byte
 * list into a decimal number. The server is a class fixture, so the tests in the class share one
 * process and one folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Ixvotor.User.Program;
using Xunit;

namespace UserProgram.Tests
{
    /// <summary>
    /// The device's TFTP server: Debian's in.tftpd on 127.0.0.1:69, serving a folder of its own.
    /// </summary>
    public sealed class DeviceTftpServer : IDisposable
    {
        private readonly Process server;

        public DeviceTftpServer()
        {
            Folder = Directory.CreateTempSubdirectory("device-tftp").FullName;
            // Owner read, write and search; group and others read and search.
            File.SetUnixFileMode(Folder, (UnixFileMode)0b111_101_101);
            server = Process.Start("/usr/sbin/in.tftpd", "--foreground --listen --address 127.0.0.1:69 --secure " + Folder);
            // Polls every 50 ms for up to 10 s. If the socket never binds, construction still
            // finishes and the downloads then fail.
            var deadline = DateTime.Now.AddSeconds(10);
            while (!Listening() && DateTime.Now < deadline)
            {
                Thread.Sleep(50);
            }
        }

        public string Folder { get; }

        /// <summary>
        /// Whether a socket is bound to 127.0.0.1:69 (0100007F:0045 in the kernel's table).
        /// </summary>
        private static bool Listening() => File.ReadAllText("/proc/net/udp").Contains("0100007F:0045");

        public void Dispose()
        {
            server.Kill();
            server.WaitForExit();
            Directory.Delete(Folder, true);
        }
    }

    public class ReadTftpTests : IClassFixture<DeviceTftpServer>
    {
        private readonly DeviceTftpServer device;
        /// <summary>
        /// A fresh class instance per test gives each test its own download path.
        /// </summary>
        private readonly string downloadPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".InitValue");

        public ReadTftpTests(DeviceTftpServer device)
        {
            this.device = device;
        }

        [Fact]
        public void DownloadFile_copies_the_InitValue_file_line_for_line()
        {
            string[] lines = { "VDD=1.80", "VIO=3.30", "TRIM=0x1F" };
            string served = Path.Combine(device.Folder, "InitValue");
            File.WriteAllLines(served, lines);
            // Owner read and write, group and others read only.
            File.SetUnixFileMode(served, (UnixFileMode)0b110_100_100);

            Assert.True(new ReadTftp().DownloadFile("127.0.0.1", downloadPath, ReadType.InitValue));

            Assert.Equal(lines, File.ReadAllLines(downloadPath));
            File.Delete(downloadPath);
        }

        [Fact]
        public void DownloadFile_throws_when_the_device_has_no_InitValue_file()
        {
            // Deletes the file whether or not the other test wrote it, since the tests share the
            // folder and may run in either order.
            File.Delete(Path.Combine(device.Folder, "InitValue"));

            Assert.ThrowsAny<IOException>(() => new ReadTftp().DownloadFile("127.0.0.1", downloadPath, ReadType.InitValue));
        }

        [Fact]
        public void GetDnaNumber_reads_the_bytes_most_significant_first()
        {
            var reader = new ReadTftp();

            // Most significant byte first: 1 × 256 + 2 = 258. An empty list gives an empty string.
            Assert.Equal("258", reader.GetDnaNumber(new List<byte> { 0, 0, 0, 0, 0, 0, 1, 2 }));
            Assert.Equal("", reader.GetDnaNumber(new List<byte>()));
        }
    }
}
