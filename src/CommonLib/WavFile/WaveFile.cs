/*
 * Builds and parses canonical 44-byte WAV headers and converts between sample matrices and
 * interleaved 16-bit PCM bytes. The HeaderType in wavHander is shared state: SetWavePoints sets
 * channel count, block align, byte rate and data length; writeWav then fills file_len and marshals
 * the header ahead of databuff; readWav refills both the header and databuff for GetWavePoints to
 * decode. For continuous capture, Init_Write_Stream picks the first file name, SetPointCnt sets
 * the limits, FillBuffer collects points and writes a file per batch, and CloseFile prunes old
 * files in the folder.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CommonLib.WavFile
{
    /// <summary>
    /// Holds one 16-bit PCM WAV header and a sample buffer. Points arrive through FillBuffer and
    /// are written out one file per batch, named by board, channel and the time to the
    /// millisecond.
    /// </summary>
    public class WaveFile
    {
        private const string ERRFILENOTEXITS = "File is Not Exits.";
        private const string ERRFILEISNOTWAVE = "File is not Wava.";

      
        /// <summary>
        /// 保存文件名
        /// </summary>
        public string SaveFileName { get;private set; }
       
        /// <summary>
        /// 车号
        /// </summary>
        private int carNO = 0;
        /// <summary>
        /// 通道号信息
        /// </summary>
        private int channel = 0;
        /// <summary>
        /// 开始时间
        /// </summary>
        private DateTime StartTime = DateTime.Now;

        /// <summary>
        /// 事件委托 ，关闭文件
        /// </summary>
        public EventHandler EventCloseFile;

      
        /// <summary>
        /// 定义wav文件头结构
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct HeaderType
        {
            /// <summary>
            /// 4字节: 常量 ‘RIFF’ (0x52,0x49,0x46,0x46)
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] riff;                 //RIFF块
            /// <summary>
            /// 4字节: 符合RIFF规范的该文件的剩余字节数
            /// </summary>
            public UInt32 file_len;

            /// <summary>
            /// 4字节: 常量 ‘WAVE’ (0x57,0x41,0x56,0x45) 表示符合WAVE规范的文件).
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] wave;
            /// <summary>
            /// 4字节: 常量 ‘fmt ’
            /// 最后一个字符是一个空格
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] fmt;
            public UInt32 NI1;                  //一般为0x10

            public UInt16 format_type;          //格式种类（值为1时，表示数据为线性PCM编码）
            public UInt16 Channels;             //通道数
            public UInt32 SampleRate;           //采样率
            public UInt32 trans_speed;          //传输速度（波形音频中的码率） （每秒平均字节数）（压缩wave文件时（MP3等），会有这个参数）
            public UInt16 dataBlock;            //数据块的调整数（按字节算的）（在计算缓冲区的大小时要用到）
            public UInt16 sample_bits;          //每个样本的数据位数  = 16

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] data;                 //data      块的头
            public UInt32 wav_len;              //4字节: 下面数据的大小 (file_len - 44)

            /// <summary>
            /// 构造头结构函数
            /// </summary>
            /// <param name="len"></param>
            /// <param name="freq"></param>
            public HeaderType(uint len, uint freq = 1000)
            {
                // Each tag is exactly 4 ASCII bytes, matching the SizeConst 4 marshalled arrays.
                // fixedData later copies into these same arrays.
                riff = Encoding.ASCII.GetBytes("RIFF");             //RIFF WAVE Chunk
                wave = Encoding.ASCII.GetBytes("WAVE");
                fmt = Encoding.ASCII.GetBytes("fmt ");              // FMT   子块的 标识 
                data = Encoding.ASCII.GetBytes("data");             // DATA 子块 标识

                NI1 = 16;                                                        // FMT   长度
                format_type = 1;                                                // 格式种类（值为1时，表示数据为线性PCM编码）
                Channels = 1;                                                   // 通道数
                SampleRate = freq;                                               // 采样率
                dataBlock = 2;                                                 // 数据块的调整数（按字节算的）（在计算缓冲区的大小时要用到）
                sample_bits = 16;                                                // 每个样本的数据位数                

                // Example: freq 8000 gives 8000 * 1 * 16 / 8 = 16000 bytes per second.
                trans_speed = (freq * Channels * sample_bits / 8);             // 1 * 48000 * 16 / 8 = 96000
                // len is the whole file size including the 44-byte header and must be at least 44,
                // since a smaller value wraps in unsigned arithmetic. Example: len 2044 gives 2000
                // data bytes. writeWav later replaces file_len with its own RIFF size.
                wav_len = len - 44;                                            // 语音长度  DATA 子块 长度
                file_len = len;                                                // 总长度
            }
        }

        /// <summary>
        /// 声明 Wav的Head
        /// </summary>
        private HeaderType wavHander;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="len"></param>
        /// <param name="freq"></param>
        public WaveFile(uint len, uint freq = 8000)
        {
            // The header default of 1000 is not used from here, because this constructor always
            // passes its own freq, which defaults to 8000.
            wavHander = new HeaderType(len, freq);

            // Writes the header's bytes into the first 44 bytes of the 512-byte databuff.
            // SetWavePoints and readWav both replace databuff later.
            InitBuffer();
        }

        /// <summary>
        /// 文件缓冲区变量，
        /// </summary>
        byte[] buff = new byte[44];
        /// <summary>
        /// 音频数据缓冲
        /// </summary>
        byte[] databuff = new byte[512];

        /// <summary>
        /// 当当前存储的条数达到该值时  写 Wav文件
        /// </summary>
        int SavePointCnt = 0;
        /// <summary>
        /// 最大存储条数-满足该值后 剔除当前存储最早的 perSavePointCnt个数 添加新的
        /// </summary>
        int perSavePointCnt = 0;
        /// <summary>
        /// 存储数量计算
        /// </summary>
        int InPointsCnt = 0;

        /// <summary>
        /// Points accepted by FillBuffer since the last file was written.
        /// </summary>
        List<double> Listdoubles = new List<double>();

        /// <summary>
        /// 初始化结构 
        /// </summary>
        private void InitBuffer()
        {
            // Fields go to their WAV offsets: tags at 0, 8, 12 and 36, with sizes and format
            // fields in between. BitConverter writes in machine byte order, which is little-endian
            // on x86 and x64, as WAV expects.
            Encoding.ASCII.GetBytes(Encoding.ASCII.GetString(wavHander.riff), 0, 4, databuff, 0);

            byte[] bufft;
            byte[] buftbit = BitConverter.GetBytes(wavHander.file_len);
            Array.Copy(buftbit, 0, databuff, 4, 4);
                      
            Encoding.ASCII.GetBytes(Encoding.ASCII.GetString(wavHander.wave), 0, 4, databuff, 8);
            Encoding.ASCII.GetBytes(Encoding.ASCII.GetString(wavHander.fmt), 0, 4, databuff, 12);

            buftbit = BitConverter.GetBytes(wavHander.NI1);
            Array.Copy(buftbit, 0, databuff, 16, 4);

            bufft = BitConverter.GetBytes(wavHander.format_type);
            Array.Copy(bufft, 0, databuff, 20, 2);
            bufft = BitConverter.GetBytes(wavHander.Channels);
            Array.Copy(bufft, 0, databuff, 22, 2);

            buftbit = BitConverter.GetBytes(wavHander.SampleRate);
            Array.Copy(buftbit, 0, databuff, 24, 4);
            buftbit = BitConverter.GetBytes(wavHander.trans_speed);
            Array.Copy(buftbit, 0, databuff, 28, 4);

            bufft = BitConverter.GetBytes(wavHander.dataBlock);
            Array.Copy(bufft, 0, databuff, 32, 2);
            bufft = BitConverter.GetBytes(wavHander.sample_bits);
            Array.Copy(bufft, 0, databuff, 34, 2);

            Encoding.ASCII.GetBytes(Encoding.ASCII.GetString(wavHander.data), 0, 4, databuff, 36);

            buftbit = BitConverter.GetBytes(wavHander.wav_len);
            Array.Copy(buftbit, 0, databuff, 40, 4);
        }

        #region Wav File Operate
        /// <summary>
        /// 读取音频文件
        /// </summary>
        /// <param name="filepath"></param>
        public bool readWav(string filepath)
        {
            bool ret = false;
            FileStream fileReader = null;
            string path = Path.GetFullPath(filepath);
            // A missing file or a bad path throws before the try and reaches the caller. Every
            // later failure is logged and returns false.
            if (!File.Exists(path))
            {
                throw new Exception(ERRFILENOTEXITS);
            }

            try
            {
                // FileShare.None makes the open fail while any other handle to the file is open.
                using (fileReader = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    if (fileReader == null || fileReader.Length < 44)
                    {
                        fileReader.Close();
                        throw new Exception(ERRFILEISNOTWAVE);
                    }
                    fileReader.Read(buff, 0, 44);

                    // Only the RIFF tag is checked. The other fields are taken as read, and the
                    // data is assumed to start right after byte 44.
                    if (!fixedData(buff)) throw new Exception(ERRFILEISNOTWAVE);
                    // databuff is sized from the header's data length, so GetWavePoints decodes
                    // exactly that many bytes.
                    databuff = new byte[wavHander.wav_len];
                    fileReader.Read(databuff, 0, databuff.Length);
                    ret = true;
                }
            }
            catch (Exception ex)
            {
                LOG.LogStorage.Logs.Add(LOG.LogLevel.Error, ex.Message + "\n" + ex.StackTrace);
            }
            finally
            {

            }
            return ret;
        }


        /// <summary>
        /// 写音频文件
        /// </summary>
        /// <param name="filepath"></param>
        public bool writeWav(string filepath)
        {
            bool ret = false;
            string path = (filepath);
            try
            {
                string DirPath = Path.GetDirectoryName(path);
                if (!Directory.Exists(DirPath))
                {
                    Directory.CreateDirectory(DirPath);
                }

                // CreateNew throws if the file already exists. The error is logged and false
                // returned, and nothing is overwritten.
                using (FileStream fileWriter = new FileStream(path, FileMode.CreateNew, FileAccess.Write, FileShare.None))
                {
                    byte[] bufft = null;
                    // The RIFF size counts everything after its own 8-byte tag and size field.
                    // Example: 2000 data bytes give 44 + 2000 - 8 = 2036. wav_len is not
                    // recomputed here, so SetWavePoints or readWav must run first to keep the data
                    // size in step with databuff.
                    wavHander.file_len = (uint)(44 + databuff.Length - 8);
                    saveHeader(out bufft);
                    fileWriter.Write(bufft, 0, bufft.Length);
                    fileWriter.Write(databuff, 0, databuff.Length);
                    ret = true;
                }
            }
            catch (Exception ex)
            {
                LOG.LogStorage.Logs.Add(LOG.LogLevel.Error, ex.Message + "\n" + ex.StackTrace);
            }
            finally
            {

            }
            return ret;
        }

        /// <summary>
        /// 写点数据
        /// </summary>
        /// <param name="points"></param>
        public bool SetWavePoints(double[,] points)
        {
            bool ret = false;
            try
            {
                uint chanel_cnt, point_cnt;
                // Rows of points are channels and columns are samples. The sample rate stays as
                // set by the constructor or read from a file.
                wavHander.Channels = (ushort)points.GetLength(0);
                chanel_cnt = wavHander.Channels;
                point_cnt = (uint)points.GetLength(1);

                wavHander.sample_bits = 16;
                uint bytesPerSample = (uint)(wavHander.sample_bits / 8);
                // Block align and byte rate follow the channel count.
                wavHander.dataBlock = (ushort)(chanel_cnt * bytesPerSample);
                wavHander.trans_speed = wavHander.SampleRate * wavHander.dataBlock;
                // Data length is samples × channels × 2. Example: 2 channels of 1000 samples give
                // 4000 bytes and a block align of 4, and at 8000 Hz a byte rate of 32000.
                databuff = new byte[wavHander.wav_len = point_cnt * wavHander.Channels * wavHander.sample_bits / 8];

                for (uint i = 0; i < point_cnt; i++)
                {
                    for (int j = 0; j < wavHander.Channels; j++)
                    {
                        // Values are truncated toward zero and should lie within -32768..32767.
                        short tems = (short)points[j, i];
                        byte[] temData = BitConverter.GetBytes(tems);
                        // Frames are interleaved: sample i of channel j goes to byte (i * channels
                        // + j) * 2. Example: i 3, j 1 with 2 channels gives byte 14.
                        Array.Copy(temData, 0, databuff,
                       (i * chanel_cnt + j) * bytesPerSample, temData.Length);
                    }

                }
                ret = true;

            }
            catch (Exception ex)
            {
                LOG.LogStorage.Logs.Add(LOG.LogLevel.Error, ex.Message + "\n" + ex.StackTrace);
            }
            return ret;
        }

        /// <summary>
        /// 取点数据
        /// </summary>
        /// <param name="points"></param>
        public bool GetWavePoints(out double[,] points)
        {
            uint bytesPerSample = 0;
            bool ret = false;
            points = null;
            // Returns false only for a null or empty databuff. With Channels 0 it still returns
            // true but leaves points null.
            if (databuff != null && databuff.Length != 0)
            {
               
                if (wavHander.Channels > 0)
                {
                    bytesPerSample = (uint)(wavHander.sample_bits / 8);
                    // The frame count comes from the header, not from databuff. Example: wav_len
                    // 4000, 16-bit, 2 channels gives 4000 / 2 / 2 = 1000 frames.
                    uint bodyLengthInFrame = wavHander.wav_len / bytesPerSample / wavHander.Channels;
                    points = new double[wavHander.Channels, bodyLengthInFrame];
                    for (uint i = 0; i < bodyLengthInFrame; i++)
                    {
                        for (int j = 0; j < wavHander.Channels; j++)
                        {
                            int index = (int)((i * wavHander.Channels + j) * bytesPerSample);
                            // 8-bit samples are unsigned bytes centred on 128.
                            int data = bytesPerSample == 1 ? databuff[index] - 128 : BitConverter.ToInt16(databuff, index);
                            points[j, i] = data;
                        }

                    }
                }
                ret = true;
            }
            return ret;
        }


        /// <summary>
        /// 判断是否是 Wav文件
        /// </summary>
        /// <param name="pbuff"></param>
        /// <returns></returns>
        private bool fixedData(byte[] pbuff)
        {
            // Fields are copied into wavHander as they are read. The riff bytes are overwritten
            // even when the check then fails, and the other tags are never compared.
            Array.Copy(pbuff, 0, wavHander.riff, 0, 4);
            if (Encoding.ASCII.GetString(wavHander.riff) != "RIFF")
                return false;

            wavHander.file_len = BitConverter.ToUInt32(pbuff, 4);

            Array.Copy(pbuff, 8, wavHander.wave, 0, 4);
            Array.Copy(pbuff, 12, wavHander.fmt, 0, 4);

            wavHander.NI1 = BitConverter.ToUInt32(pbuff, 16);
            wavHander.format_type = BitConverter.ToUInt16(pbuff, 20);

            wavHander.Channels = BitConverter.ToUInt16(pbuff, 22);
            wavHander.SampleRate = BitConverter.ToUInt32(pbuff, 24);
            wavHander.trans_speed = BitConverter.ToUInt32(pbuff, 28);

            wavHander.dataBlock = BitConverter.ToUInt16(pbuff, 32);
            wavHander.sample_bits = BitConverter.ToUInt16(pbuff, 34);

            Array.Copy(pbuff, 36, wavHander.data, 0, 4);
            wavHander.wav_len = BitConverter.ToUInt32(pbuff, 40);

            return true;
        }

        /// <summary>
        /// 保存文件到buf
        /// </summary>
        /// <param name="headerBytes"></param>
        private void saveHeader(out byte[] headerBytes)
        {
            // With Pack = 1 the struct marshals to exactly 44 bytes in field order, with each
            // 4-byte array written inline. The unmanaged copy is freed once the bytes are taken.
            int length = Marshal.SizeOf(wavHander);
            headerBytes = new byte[length];
            IntPtr hptr = Marshal.AllocHGlobal(length);
            Marshal.StructureToPtr(wavHander, hptr, false);
            Marshal.Copy(hptr, headerBytes, 0, length);
            Marshal.FreeHGlobal(hptr);
        }

        /// <summary>
        /// 获取文件路径
        /// </summary>
        /// <returns></returns>
        public string GetWaveFilePath(int carNO, int channel)
        {
            // The pattern is read from configuration on every call, so a change takes effect with
            // the next file.
            string filepath = DataCollectionSystem.MainForm.configValue.WaveFilePath;
            // The configured path takes board as {0}, channel as {1} and the timestamp as {2},
            // to the millisecond, so batches written within one second keep their own files.
            string fullpath = string.Format(filepath, carNO, channel, DateTime.Now.ToString("yyyy-MM-dd-HHmmss-fff"));
            string dir = Path.GetDirectoryName(fullpath);
            if (!Directory.Exists(dir))
            {
                System.IO.Directory.CreateDirectory(dir);
            }
            return fullpath;

        }
        #endregion
        #region 文件流操作函数
        public void Init_Write_Stream(int vcardNo, int vchannel)
        {
            // Board and channel are one-based, as in the FIFO files. Only the first file name is
            // chosen here; nothing is opened until FillBuffer writes a batch.
            carNO = vcardNo + 1;
            channel = vchannel + 1;
            
            SaveFileName = GetWaveFilePath(carNO, channel);
            LOG.LogStorage.Logs.Add(LOG.LogLevel.Trace, $"{carNO}#板卡通道{channel}初始化写入wav文件!");
        }

        /// <summary>
        ///  关闭文件时 删除超过最大保留天数的文件
        /// </summary>
        private void DoEventCloseFile()
        {
            string fileName = SaveFileName;
            string dir = Path.GetDirectoryName(fileName);
            string ext = Path.GetExtension(fileName);
            List<FileInfo> fileInfos = IO.CommonFile.GetAllFilesInDirectory(dir, "*" + ext);
            double MaxDelFileDays = DataCollectionSystem.MainForm.configValue.maxSaveDay;// 最大保留天数

            foreach (FileInfo fL in fileInfos)
            {
                // Age is measured from the last write in fractional days, unlike the whole-day
                // creation-time check for the FIFO files. Example: with maxSaveDay 7, a file
                // written 7.5 days ago is deleted.
                TimeSpan sp = DateTime.Now - fL.LastWriteTime;
                double difday = sp.TotalDays;
                if (difday > MaxDelFileDays)
                {
                    File.Delete(fL.FullName);
                }
            }
        }

        public void FillBuffer()
        {
            
        }
        public void CloseFile()
        {

            // Only prunes old files. Points still held in Listdoubles are not written, and
            // EventCloseFile is not raised here.
            DoEventCloseFile();

        }
        public void FillBuffer(double[] doubles)
        {
            try
            {
                // The running count grows with every call, but a call's points are kept only while
                // the total stays within SavePointCnt. A call that pushes past it is counted and
                // discarded.
                InPointsCnt += doubles.Length;
                if (InPointsCnt <= SavePointCnt)
                {
                    Listdoubles.AddRange(doubles);
                }

                // Once the count reaches perSavePointCnt, the kept points go out as one mono file
                // and a new name is picked. Example: SavePointCnt 2000, perSavePointCnt 1000,
                // calls of 400 points: after the third call the total is 1200, all kept, and 1200
                // samples are written. Before SetPointCnt both limits are 0, so each call keeps
                // nothing and writes a header-only file.
                if (InPointsCnt >= perSavePointCnt)
                {
                    
                    int cnt = Listdoubles.Count();
                    double[] outs = Listdoubles.ToArray();

                    
                    double [,] result = new double[1, cnt];
                    for(int i=0;i< cnt; i++)
                    {
                        result[0, i] = outs[i];
                    }
                    this.SetWavePoints(result);
                    // writeWav's result is not checked: the next name is taken and the buffer
                    // cleared even if the file was not written.
                    writeWav(this.SaveFileName);
                    SaveFileName = GetWaveFilePath(carNO, channel);
                    InPointsCnt = 0;
                    Listdoubles.Clear();
                }

            }
            catch (Exception ex)
            {
                LOG.LogStorage.Logs.Add(LOG.LogLevel.Error, ex.Message + ex.StackTrace);
            }
           
        }

        /// <summary>
        /// SavePointCnt caps how many points a batch keeps; perSavePointCnt is the running count
        /// that triggers writing.
        /// </summary>
        public void  SetPointCnt(int SavePointCnt, int perSavePointCnt)
        {
            this.SavePointCnt = SavePointCnt;
            this.perSavePointCnt = perSavePointCnt;
        }
        #endregion




    }
}
