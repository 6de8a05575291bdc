/*
 * Drives a relay board over TCP by sending fixed hex-encoded command frames and listening for
 * replies. Connect opens the socket, reports the outcome through EventConnect and starts a receive
 * loop in which ReceiveMessage re-arms itself on the shared buffer until the peer closes or an
 * error occurs. The relay methods pick frames from the RelayON and RelayOff tables and pass them
 * to send, which turns each hex string into bytes with hexStringToByteArray. Connect must come
 * before send or Disconnect, since socket stays null until then.
 */
using CommonLib.LOG;
using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DataCollectionSystem
{
    public class IOCard
    {
        public EventHandler EventConnect;
        public EventHandler EventReceive;
        /// <summary>
        /// RelayCtrlOn and RelayCtrlOff index these five-entry tables by relay number, so only 0 to
        /// 4 are valid; a larger number throws IndexOutOfRangeException before anything is sent.
        /// </summary>
        public string[] RelayON = new string[]
        {
            "CCDDA10100010001A448",
            "CCDDA10100020002A64C",
            "CCDDA10100040004AA54",
            "CCDDA10100080008B264",
            "CCDDA10100100010C284"
        };

        public string[] RelayOff = new string[]
        {
            "CCDDA10100000001A346",
            "CCDDA10100000002A448",
            "CCDDA10100000004A64C",
            "CCDDA10100000008AA54",
            "CCDDA10100000010B264"
        };

        /// <summary>
        /// Shared by every receive: ReceiveMessage reads from it and clears it before re-arming, so
        /// one callback sees at most 1024 bytes.
        /// </summary>
        public byte[] buffer = new byte[1024];
        public Socket socket = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public IOCard()
        {
            
        }

        /// <summary>
        ///   将表示十六进制值的字符串转换成byte数组
        /// </summary>
        /// <param name="hexString">由0-9,A-F组成的字符串,可以含有空格</param>
        /// <returns>byte数组</returns>
        public static byte[] hexStringToByteArray(string hexString)
        {
            hexString = hexString.Replace(" ", "");
            // An odd digit count gets a trailing space, so the last pair is a digit plus a space;
            // that pair fails to parse and its byte stays 0, e.g. "ABC" gives AB 00.
            if ((hexString.Length % 2) != 0)
                hexString += " ";
            byte[] returnBytes = new byte[hexString.Length / 2];
            for (int i = 0; i < returnBytes.Length; i++)
                try
                {
                    // Any pair that is not hex is skipped the same way, leaving 0 in its slot
                    // rather than failing the whole conversion.
                    returnBytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
                }
                catch (FormatException)
                { }
            return returnBytes;
        }

        /// <summary>
        /// 将byte[]转为十六进制字符串
        /// </summary>
        /// <param name="bytes">byte[]</param>
        /// <returns>返回十六进制字符串</returns>
        public static string bytesToHex(byte[] bytes)
        {
            char[] c = new char[bytes.Length * 2];
            int b;
            for (int i = 0; i < bytes.Length; i++)
            {
                b = bytes[i] & 0xff;
                // The high nibble picks the first digit and the low nibble the second, so 0xA3
                // gives "A3", always uppercase and two characters per byte.
                c[i * 2] = "0123456789ABCDEF".ToCharArray()[b >> 4];
                c[i * 2 + 1] = "0123456789ABCDEF".ToCharArray()[b & 0x0F];
            }
            return new string(c);
        }

        /// <summary>
        /// 计算modbus CRC校验
        /// </summary>
        /// <param name="data">输入16进制字符串</param>
        /// <returns>返回校验码低位在前的输出结果</returns>
        public static string CRCForModbus(string data)
        {
            // The cleaned text is both converted and returned, so the result is the input without
            // separators or 0x prefixes, followed by the CRC digits.
            string temp2 = data.Trim();
            string temp3 = temp2.Replace(" ", "");
            string temp = temp3.Replace(',', ' ');//去除空格字符或用，分隔的\
            string hexString = temp.Replace('，', ' ');//去除空格字符或用，分隔的\
            hexString = hexString.Replace("0x", "");//去掉0X 
            data = hexString.Replace("0X", "");
            byte[] bytes = hexStringToByteArray(data);
            int CRC;
            int lenData;
            CRC = 0xFFFF;
            lenData = bytes.Length;
            for (int i = 0; i < lenData; i++)
            {
                // Modbus CRC-16: start at 0xFFFF, XOR each byte in, then for each of its 8 bits
                // shift right and XOR 0xA001 when the bit shifted out was 1.
                CRC ^= bytes[i];
                for (byte j = 0; j < 8; j++)
                {
                    int tmp = CRC & 0x01;
                    CRC >>= 1;
                    CRC &= 0x7FFF;
                    if (tmp == 1)
                    {
                        CRC ^= 0xA001;
                    }
                    CRC &= 0xFFFF;
                }
            }
            // Swaps the two bytes so the low byte is written first, as Modbus sends it; 0x1234
            // becomes 0x3412 and the text "3412".
            CRC = ((CRC & 0xff) << 8) | (CRC >> 8);
            // "X4" always gives the two CRC bytes as four digits, so 0x0073 becomes "0073".
            string crcresult = CRC.ToString("X4");
            if (crcresult.Length % 2 != 0)
            {
                crcresult = "0" + crcresult;
            }
            return data + crcresult;
        }

        public void RelayCtrlOn(int RelayNO)
        {
            send(RelayON[RelayNO]);
        }

        public void RelayCtrlOnAll()
        {
            LogStorage.Logs.Add(LogLevel.Warning, "继电器闭合");
            foreach (var item in RelayON)
            {
                // A 100 ms pause comes before each of the five frames, so the call blocks its
                // thread for about half a second.
                Thread.Sleep(100);
                send(item);
            }
        }

        public void RelayCtrlOffAll()
        {
            LogStorage.Logs.Add(LogLevel.Warning, "继电器断开");
            foreach (var item in RelayOff)
            {
                Thread.Sleep(100);
                send(item);
            }
        }

        public void RelayCtrlOff(int RelayNO)
        {
            send(RelayOff[RelayNO]);
        }

        /// <summary>
        /// 连接基站
        /// </summary>
        /// <param name="IP">IP</param>
        /// <param name="Port">Port</param>
        public void Connect(string IP, ushort Port)
        {
            try
            {
                // A socket from an earlier Connect is closed before it is replaced.
                socket?.Close();
                socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                socket.Connect(IP, Port);
                // Raised with code 1 before the receive loop starts; a failure anywhere in the
                // try, including BeginReceive, raises it again with code 0 and the exception text.
                EventConnect?.Invoke(this, new IntEvetArgs(1, "OK"));
                socket.BeginReceive(buffer, 0, buffer.Length, SocketFlags.None, new AsyncCallback(ReceiveMessage), socket);
            }
            catch (Exception EX)
            {
                //连接失败
                socket?.Close();
                EventConnect?.Invoke(this, new IntEvetArgs(0, EX.Message));
            }
        }

        /// <summary>
        /// 断开连接
        /// </summary>
        public void Disconnect()
        {
            // Closing makes the pending EndReceive throw, which the catch in ReceiveMessage
            // absorbs, ending the receive loop.
            socket.Close();
        }

        public void ProcessRelayState(byte[] bytes)
        {
            int res = 0;
            string msg = null;
            // Raises EventReceive with code 0 and a null message; the bytes argument is not read.
            EventReceive?.Invoke(this, new IntEvetArgs(res, msg));
            return;
        }

        /// <summary>
        /// 接收基站回传信息
        /// </summary>
        /// <param name="ar">套接</param>
        public void ReceiveMessage(IAsyncResult ar)
        {
            // Any exception, such as one from a socket closed by Disconnect, ends the loop
            // silently because nothing re-arms the receive.
            try
            {
                Socket socket = ar.AsyncState as Socket;
                int length = socket.EndReceive(ar);
                // Zero bytes means the board closed the connection. The loop ends here, since a
                // receive re-armed on a closed connection completes at once, again and again.
                if (length == 0)
                    return;
                string message = Encoding.ASCII.GetString(buffer, 0, length);
                // The reply is copied out before the shared buffer is cleared and handed to the
                // next receive.
                byte[] aa = new byte[length];
                Array.Copy(buffer, 0, aa, 0, length);
                Array.Clear(buffer, 0, buffer.Length);
                socket.BeginReceive(buffer, 0, buffer.Length, SocketFlags.None, new AsyncCallback(ReceiveMessage), socket);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// 对数据进行打包发送，最后再进行数据发送
        /// </summary>
        /// <param name="HEXstring">命令如: FD 01 0101 00 01 DD</param>
        public void send(string HEXstring)
        {
            try
            {
                // The frame is converted twice, once for the data and once for the length. It is
                // sent before returning, so a Disconnect right after it cannot drop it.
                socket.Send(hexStringToByteArray(HEXstring), 0, hexStringToByteArray(HEXstring).Length, SocketFlags.None);
            }
            catch (Exception ex)
            {
                // Failures, including a null socket before Connect, go only to debug output; the
                // relay methods get no sign that a frame was lost.
                System.Diagnostics.Debug.WriteLine(ex);
            }
        }
    }
}
