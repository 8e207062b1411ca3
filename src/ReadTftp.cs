using System;
using System.Collections.Generic;
using Ixvotor.Core.Communicate.Tftp;
using System.Threading;
using System.Runtime.CompilerServices;

namespace Ixvotor.User.Program
{
    public class ReadTftp
    {
      

        /// <summary>
        /// 根据文件类型，读取不同文件并且下载
        /// </summary>
        /// <param name="ip">DUT Device ip</param>
        /// <param name="downloadpath">保存文件的路径（全路径）</param>
        /// <param name="fileType">文件类型</param>
        public bool DownloadFile(string ip, string downloadpath, ReadType fileType)
        {
            string readType = string.Empty;
            if (fileType == ReadType.InitValue)
            {
                readType = "InitValue";
            }           

            TftpClientChannel channel = new TftpClientChannel(ip);
            // NetAscii mode may change line endings on download. Errors from Download are not
            // caught, so true only means no exception was thrown.
            channel.Download(readType, downloadpath, TftpTransferMode.NetAscii, default(CancellationToken)); 
            
            return true;
        }

        /// <summary>
        /// 转换传输进来的IC Number，直接转换为10程ulong类型，用string类型返回
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public string GetDnaNumber(List<byte> data)
        {
            if (data == null || data.Count == 0)
            {
                return "";
            }
            // The bytes arrive most significant first; a copy of the caller's list is reversed to
            // make them little-endian.
            data = new List<byte>(data);
            data.Reverse();
            // ToUInt64 needs at least 8 bytes and throws on fewer; beyond 8, only the last eight
            // bytes of the input are used. For example, 00 00 00 00 00 00 01 02 gives "258".
            return BitConverter.ToUInt64(data.ToArray(), 0).ToString();
        }       
    }    
}
