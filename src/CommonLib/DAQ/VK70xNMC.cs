/*
 * Runs data capture for one networked four-channel card per instance. Static helpers open the TCP
 * server, wait for cards to connect and read each card's address text. Setting Enable to true
 * starts a background thread that finds the card whose text equals HostName, configures it and
 * starts sampling. The thread polls interleaved samples into a list; once MAX_CH_NUM ×
 * DATA_COUNT_PERCH values are ready, PostData splits them into readData and calls DoEventVoltage
 * on that thread. Setting Enable to false signals EventKill and waits for the thread to exit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.IO;

using CommonLib.LOG;
using System.Windows.Forms;
using System.Diagnostics;

namespace CommonLib.DAQ
{
    public class VK70xNMC : INotifyPropertyChanged
    {
        public const int MAX_CH_NUM = 4;
        /// <summary>
        /// One block is 32000 samples per channel, and the same number is passed as the sampling
        /// rate, so a block spans one second of sampling.
        /// </summary>
        public const int DATA_COUNT_PERCH = 32000;
        public const int SAMPLING_RATE = DATA_COUNT_PERCH;

        // port TCP连接使用的端口号，已被占用
        public static readonly int TCP_PORT = 8234;
        // IP地址，唯一
        public string HostName;
        // 卡号，唯一
        public int CardNO;
        // 读入数据计数
        public int DataFail { get; private set; } = 0;
        // 已连接卡数
        private static int AllConnectCardCount = 0;
        // VK701NHC的句柄
        private int VK70xCardIndex = -1;
        // 已使用卡计数
        protected static int AllCardCount;

        protected Thread ThreadRead = null;
        private EventHandler<ErrInfo> EventError = null;
        /// <summary>
        /// Manual-reset, so once set it stays signalled for every wait until TaskRead resets it at
        /// the start of a run.
        /// </summary>
        protected ManualResetEvent EventKill = new ManualResetEvent(false);

        // CallBack函数
        public virtual void DoEventVoltage() { }        //读入数据事件
        /// <summary>
        /// Both hooks run on the capture thread. DoEventVoltage runs after readData holds a new
        /// block. DoReConnectAll runs after 1001 failed reads in a row, just before sampling stops
        /// and the thread exits. An override must not wait for this thread to end, for example by
        /// setting Enable to false on this instance, because CloseDevice would then wait on the
        /// thread that is calling it.
        /// </summary>
        public virtual void DoReConnectAll() { }        //连接数据卡事件


        private bool m_Enable;
        /// <summary>
        /// Indexed [channel, sample] and allocated by TaskRead as 4 × 128000. PostData fills only
        /// the first 32000 columns of each row and rewrites them in place for every block.
        /// </summary>
        protected double[,] readData = null;

        public VK70xNMC()
        {
            // Taken from a static counter that is never decremented: the first instance gets 0,
            // the next 1, and so on.
            CardNO = AllCardCount;
            AllCardCount++;
        }
        public bool Enable
        {
            get
            {
                return m_Enable;
            }
            set
            {
                bool oldValue = m_Enable;
                // Only a real change acts, so setting the same value twice neither starts a second
                // thread nor closes twice.
                if (oldValue != value)
                {
                    if (value)
                    {
                        // InitDevice reports success as soon as the thread starts, so Enable reads
                        // true before the card is found. If the thread later ends by itself (no
                        // matching card, failed start, reconnect request), Enable still reads
                        // true, and a restart needs false then true.
                        m_Enable = InitDevice();
                    }
                    else
                    {
                        CloseDevice();
                        m_Enable = value;
                    }

                    if (oldValue != m_Enable) OnPropertyChanged("Enable");
                }
            }
        }

        /// <summary>
        /// Wraps the code and text in ErrInfo and raises EventError only when a handler is
        /// attached.
        /// </summary>
        private void DoEventError(int errCode, string ErrorInfo)
        {
            ErrInfo ei = new ErrInfo(errCode, ErrorInfo);
            EventError?.Invoke(this, ei);
        }

        // 停止采样，关闭卡
        private void CloseDevice()
        {
            int errCode = -1;
            try
            {
                //通知线程立刻终止 (offline the replay waits on it after the read thread has ended)
                EventKill.Set();
                if (ThreadRead != null)
                {
                    // Set is repeated on each 10 ms poll because TaskRead resets EventKill when it
                    // starts, so a thread started just before this call could clear the first
                    // signal. The wait has no timeout and lasts through the thread's current
                    // native call and its final StopSampling.
                    while (ThreadRead.IsAlive)
                    {
                        //通知线程立刻终止
                        EventKill.Set();
                        Thread.Sleep(10);
                    }
                }
            }
            catch (Exception ex)
            {
                string strEx = HostName + " " + ex.Message + "  \n" + ex.StackTrace;
                LogStorage.Logs.Add(LogLevel.Error, strEx);
                DoEventError(errCode, strEx);
            }
            finally { }
        }

        // 初始化，TCP连接，设置系统模式等
        private bool InitDevice()
        {
            string ErrorInfo = string.Empty;
            bool ok = true;
            ThreadRead = new Thread(TaskRead);
            // A background thread, so a capture thread that is still running does not keep the
            // process alive at exit.
            ThreadRead.IsBackground = true;
            ThreadRead.Start();
            LogStorage.Logs.Add(LogLevel.Trace, HostName + "初始化完成");
            return ok;
        }

        /// <summary>
        /// Reads the connected-client count into the shared AllConnectCardCount, from the same list
        /// that ScanListDevice reads. It returns the position of the first client whose address
        /// text equals IPaddr, or -1 when none matches or the count query fails. TaskRead passes
        /// this position, not the handle written to cnum, as the card index in later calls.
        /// </summary>
        protected static int GetCardIndex(string IPaddr)
        {
            int sindex = -1;
            int res = VK70xNMC_Wrapper.Server_Get_ConnectedClientNumbers(ref AllConnectCardCount);
            if (res >= 0)
            {
                int cnum = 0;

                for (int i = 0; i < AllConnectCardCount; i++)
                {
                    const int cnt = 128;
                    Byte[] HostnameBuffer = new Byte[cnt];
                    for (int j = 0; j < cnt; j++)
                    {
                        HostnameBuffer[j] = 0;
                    }

                    res = VK70xNMC_Wrapper.Server_Get_ConnectedClientHandle(i, ref cnum, HostnameBuffer);

                    if (res >= 0)
                    {
                        // The buffer is null-padded, so the text is cut at the first null. An
                        // all-zero buffer gives no entries, and so a null name.
                        string str0 = Encoding.Default.GetString(HostnameBuffer).Split(new string[] { "\0" }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault();

                        // String == is an exact, case-sensitive ordinal comparison, and a null
                        // name never matches a non-null IPaddr.
                        if (str0 == IPaddr)
                        {
                            sindex = i;
                            break;
                        }
                    }
                }
            }

            return sindex;
        }

        // 静态扫描
        protected static int ScanListDevice(ref string[] hostNames, ref int devTotalCount)
        {
            // Opens the server on TCP_PORT and sleeps 15 s so cards can connect. It then writes
            // the count to devTotalCount and each card's address text to hostNames[0..count-1].
            // hostNames must already be at least that long, or the loop throws
            // IndexOutOfRangeException. A negative status is returned at once; if opening fails,
            // devTotalCount stays 0.
            devTotalCount = 0;
            int ret = VK70xNMC_Wrapper.Server_TCPOpen(TCP_PORT);
            if (ret < 0) return ret;

            // 等待连接
            Thread.Sleep(15000);
            // 获取连接的卡数
            ret = VK70xNMC_Wrapper.Server_Get_ConnectedClientNumbers(ref devTotalCount);
            if (ret < 0) return ret;

            // 获取卡的句柄和IP地址
            int[] cardHndle = new int[devTotalCount];
            for (int i = 0; i < devTotalCount; i++)
            {
                const int cnt = 128;
                Byte[] HostnameBuffer = new Byte[cnt];
                for (int j = 0; j < cnt; j++)
                {
                    HostnameBuffer[j] = 0;
                }

                // The return code is not checked; a failed call leaves an all-zero buffer, which
                // gives a null name.
                VK70xNMC_Wrapper.Server_Get_ConnectedClientHandle(i, ref cardHndle[i], HostnameBuffer);

                string str0 = Encoding.Default.GetString(HostnameBuffer).Split(new string[] { "\0" }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault();

                hostNames[i] = str0;
            }

            // This is the status of the count query, since the results of the per-card calls are
            // not kept.
            return ret;
        }

        // 关闭所有卡
        protected static void CloseAllDevices()
        {
            // Closes the server that ScanListDevice opened on the same port.
            VK70xNMC_Wrapper.Server_TCPClose(TCP_PORT);
        }

        // 处理数据（复用）
        protected void PostData(List<double> ListData,int dpCnt)
        {   
           
            // Takes the first dpCnt values, interleaved as ch0, ch1, ch2, ch3, ch0 and so on, and
            // writes sample k of channel c to readData[c, k]. dpCnt must be a multiple of 4 and no
            // larger than ListData.Count. TaskRead passes 128000, which fills columns 0 to 31999.
            int ii = 0;
            Stopwatch sw = new Stopwatch();
            sw.Start();
            float t0 = sw.ElapsedMilliseconds;
            // 数据变换
            double[] arrData = ListData.ToArray();

            double[] readDataTmp = new double[dpCnt];
            Array.Copy(arrData, readDataTmp, dpCnt);

            // ii steps by 4, so ii % 4 is always 0, the row is just 0 to 3 and ii / 4 is the
            // sample number.
            for (ii = 0; ii < dpCnt; ii += 4)
            {
                // 4个通道循环切分数据
                readData[(ii % 4), (ii / 4)] = readDataTmp[ii] / 0.2f;
                // Channels 0 and 2 are divided by 0.2 and channels 1 and 3 by 100, the same
                // divisors as AutoRange.Gains. A raw 0.1 on channel 0 gives 0.5, and a raw 2.0 on
                // channel 1 gives 0.02.
                readData[(ii % 4) + 1, (ii / 4)] = readDataTmp[ii + 1] / 100.0;
                readData[(ii % 4) + 2, (ii / 4)] = readDataTmp[ii + 2] / 0.2f;
                readData[(ii % 4) + 3, (ii / 4)] = readDataTmp[ii + 3] / 100.0; 
 
            }
            // Called synchronously on the capture thread. The next block rewrites readData in
            // place, so any values needed later must be copied before the handler returns.
            DoEventVoltage();
            
        }
        
        // 采样线程
        private void TaskRead()
        {
            // Runs once per start on its own thread: find the card, set the mode, initialise it
            // for 4 channels at SAMPLING_RATE, start sampling, then poll until EventKill is set or
            // reads keep failing. Each early return happens before sampling has started.
            int errCnt = 0;
            int retStatus = 0;
            const int BATCH = 1000;
            // 128000 values, which is 32000 samples for each of the 4 channels and the size of one
            // posted block.
            const int BUFFER_MAX = VK70xNMC.MAX_CH_NUM * DATA_COUNT_PERCH;
            try
            {
                Thread.CurrentThread.Name = this.HostName + " Capture Thread";

                // Cleared so that a signal left from a previous run does not end this run at once;
                // CloseDevice re-signals while it waits, to cover a stop that arrives before this
                // line.
                EventKill.Reset();

                int bufferLen = BUFFER_MAX;

                // Capacity for two blocks, so the overshoot of a read past a block boundary fits
                // without the list growing.
                List<double> ListData = new List<double>(bufferLen * 2);

                double[] valueBufferX = new double[bufferLen];
                // 一次getdata读取的数据量
                int oneDataBufferCnt = BATCH;

                readData = new double[VK70xNMC.MAX_CH_NUM, bufferLen];

                VK70xCardIndex = GetCardIndex(HostName);
                // No connected card has this HostName, so the thread ends without touching the
                // hardware.
                if (VK70xCardIndex < 0) return;

                retStatus = VK70xNMC_Wrapper.VK70xNMC_Set_SystemMode(VK70xCardIndex, 0, 0, 0);

                //等待(硬件启动时间)
                 Thread.Sleep(100);

                // 设置初始值
                retStatus = VK70xNMC_Wrapper.VK70xNMC_Initialize(VK70xCardIndex, 4, 16,VK70xNMC.SAMPLING_RATE,0,0,0,0);

                // Initialise was given reference voltage 4, 16-bit mode, SAMPLING_RATE and range
                // parameters of 0; a negative status ends the thread.
                if (retStatus < 0) return;

                //等待(硬件启动时间)
                Thread.Sleep(100);

                retStatus = VK70xNMC_Wrapper.VK70xNMC_StartSampling(VK70xCardIndex);

                if (retStatus < 0) return;

                int tempCnt = 0;

                // WaitOne(20) paces the loop at about one read per 20 ms and returns true as soon
                // as EventKill is set, which ends the loop.
                while (!EventKill.WaitOne(20))
                {
                    // 读取数据
                    retStatus = VK70xNMC_Wrapper.VK70xNMC_GetFourChannel(VK70xCardIndex, valueBufferX, oneDataBufferCnt);

                    // A positive status is the number of samples read per channel; zero or a
                    // negative status counts as a failed read.
                    if ( retStatus> 0)
                    {
                        //正常读数
                        errCnt = 0;

                        // 读取处理到的数据显示长度
                        int next_CellCount = retStatus *4;
                        // There are four interleaved values per sample, so a status of 1000 copies
                        // 4000 doubles.
                        double[] valueBuffer = new double[next_CellCount];
                        Array.Copy(valueBufferX, valueBuffer, next_CellCount);
                        ListData.AddRange(valueBuffer);
                        tempCnt++;
                        // 缓冲区满
                        if (ListData.Count >= bufferLen)
                        {
                            // At 128000 values, the first 128000 are posted and removed, and the
                            // rest stay in order. For example, 31 full reads of 1000 samples leave
                            // 124000 values; the 32nd reaches 128000 and posts. After a short
                            // read, the overshoot carries into the next block.
                            PostData(ListData, bufferLen);
                            ListData.RemoveRange(0, bufferLen);
                            tempCnt = 0;
                        }
                    }
                    else
                    {
                        // Any good read resets errCnt, so failures must be consecutive. The 1001st
                        // failure in a row, after at least about 20 s of 20 ms waits, requests a
                        // reconnect and leaves the loop.
                        if (++errCnt > 1000)
                        {
                            errCnt = 0;
                            DoReConnectAll();
                            break;
                        }
                    }
                }

                // Reached after a kill signal or a reconnect request; an exception in the loop
                // skips this call and goes straight to the handler.
                if (VK70xCardIndex >= 0) VK70xNMC_Wrapper.VK70xNMC_StopSampling(VK70xCardIndex);
                
            }
            catch (Exception ex)
            {
                string strEx = "   " + ex.Message + "  \n" + ex.StackTrace;
                LogStorage.Logs.Add(LogLevel.Error, strEx);
            }
            finally
            {
                StopDevice(HostName);
                CloseDevice(HostName);
                // Logged on every exit path, including early returns and exceptions.
                LogStorage.Logs.Add(LogLevel.Trace, HostName + "采样线程结束");
            }
        }

        /// <summary>
        /// Writes readData to wav.csv in the working directory and replaces any existing file.
        /// After a header line, each line holds one channel: its row index, then every sample of
        /// that row, separated by commas.
        /// </summary>
        private static  void savevoltage(double[,] readData)
        {
            string filePath = "wav.csv";
            int channelCnt = readData.GetLength(0);
            int capCnt = readData.GetLength(1);
            FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write);
            StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);//创建流
            string firstLine = "index,A,B,C,D";
            sw.WriteLine(firstLine);

            for (int i = 0; i < channelCnt; i++)
            {
                string tempLine = i.ToString();
                for (int j = 0; j < capCnt; j++)
                {
                    double data = readData[i, j];
                    tempLine += "," + data;
                }
                sw.WriteLine(tempLine);
            }
            // Closing the writer flushes its buffered text to the file.
            sw.Close(); //关闭流
            fs.Close(); //关闭流
        }

        private static void CloseDevice(string hostName)
        {            
        }

        private static void StopDevice(string hostName)
        { 
        }

        
#region  Notify
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the calling member's name when none is passed; Enable passes
        /// its name explicitly.
        /// </summary>
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
#endregion
      

    }

}
