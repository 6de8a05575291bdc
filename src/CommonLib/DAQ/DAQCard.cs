/*
 * Runs one acquisition card per discovered host. Live hardware or, in offline mode, a replayed
 * text file feeds four voltage channels in blocks. Each block goes through SaveVoltageData, which
 * merges the four channels into two auto-ranged signals and writes them to FIFO and wave files. It
 * then passes them to UpdateChart for FFT, anomaly checks, database writes, fault rings and UI
 * queues. Enable(true) must run first, because it opens the files and ring arrays that
 * SaveVoltageData uses, and Threashold must be set before that; lockObj keeps block handling apart
 * from file closing and reopening.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using CommonLib.DataStruct;
using CommonLib.IO.File;
using CommonLib.LOG;
using CommonLib.WavFile;
using DataCollectionSystem;
using DataCollectionSystem.CommonLib.Data;

namespace CommonLib.DAQ
{
	/// <summary>
	/// 采集卡实体
	/// </summary>
	public class DAQCard : VK70xNMC
	{
		/// <summary>
		/// Shared by every card: true replays file data and skips the hardware scan and database
		/// writes; false reads from the device.
		/// </summary>
		public static bool bOffline = true;
		/// <summary>
		/// Number of feature vectors each FFTRingArray holds and averages before it checks
		/// thresholds.
		/// </summary>
		private const int RingSize = 10;
		// Guards MainForm.FFT_Amp, which every card's thread assigns.
		private static readonly object FFT_AmpLock = new object();

		/// <summary>
		/// 已使用的采集卡实例列表
		/// </summary>
		public static List<DAQCard> ListRunCard { get; private set; } = new List<DAQCard>();

		/// <summary>
		/// 采集卡实例字典列表
		/// </summary>
		public static Dictionary<int, DAQCard> dictCard { get; private set; } = new Dictionary<int, DAQCard>();

		/// <summary>
		/// 已发现的设备列表
		/// </summary>
		public static string[] HostNames = new string[100];

		//写文件流类
		public List<WaveFile> ListWavFile { get; private set; } = new List<WaveFile>(2);

		public List<FIFO_IO_FILE> ListFIFOFile { get; private set; } = new List<FIFO_IO_FILE>(2);

		/// <summary>
		/// One fault ring per channel; InitRingArray replaces this list each time the card is
		/// enabled.
		/// </summary>
		private List<FFTRingArray> ListRingArray = new List<FFTRingArray>(4);

		public EventHandler EventscanAndConnect;
		/// <summary>
		/// Held while a block is processed and while files are closed or reopened, so a block never
		/// writes to a file being swapped. Monitor locks are reentrant, so reInitFIFOFiles can take
		/// it again from inside SaveVoltageData.
		/// </summary>
		public object lockObj = new object();

		private int channels = 4;                      //采集卡的通道数,不修改
		/// <summary>
		/// Two byte buffers, one per merged signal, each sized for one block of doubles at 8 bytes
		/// each.
		/// </summary>
		private byte[][] WriteFileBuffers = null;   //写磁盘和FIFO文件的缓存
		private double[][] chDatas = null;          //采集四通道的电压数据

		private double[] fakedata = null;
		/// <summary>
		/// Each AutoRange merges one channel pair: channels 0 and 1 into output 0, channels 2 and 3
		/// into output 1.
		/// </summary>
		private AutoRange[] autoRanges = new AutoRange[] { new AutoRange(1), new AutoRange(1) };

		/// <summary>
		/// Per-channel anomaly checkers; checkError updates the Mel, Time and spectral values that
		/// UpdateChart queues for display.
		/// </summary>
		private List<DataProcess> ListDP = new List<DataProcess>
		{
			new DataProcess(),
			new DataProcess(),
			new DataProcess(),
			new DataProcess()
		};

		public DAQCard()
		{
		}

		/// <summary>
		/// Returns null when no card has this host name, since FirstOrDefault yields a default pair
		/// whose Value is null.
		/// </summary>
		public static DAQCard GetCard(string HostName)
		{
			var card = dictCard.AsEnumerable().Where(keypair => keypair.Value.HostName == HostName).FirstOrDefault().Value;
			return card;
		}

		/// <summary>
		/// Hides the base Enable so that enabling first opens files and ring arrays, and in offline
		/// mode starts the replay thread before marking the card enabled.
		/// </summary>
		public new bool Enable
		{
			get { return base.Enable; }
			set
			{
				// Disabling stops the base first, then closes files under lockObj, so a block in
				// progress finishes before its files close.
				if (value)
				{
					InitFiles(channels);
					if (!bOffline)
						base.Enable = value;
					else
					{
						RunGenFakeData();
						base.Enable = true;
					}
				}
				else
				{ base.Enable = false; lock (lockObj) CloseFiles(); }
			}
		}

		/// <summary>
		/// Per-channel threshold rows; InitRingArray copies row i into ring i, so it must hold at
		/// least four rows of six values before Enable is set.
		/// </summary>
		public double[][] Threashold { get; internal set; }

		/// <summary>
		/// Starts GenFakeData on a long-running task and returns at once.
		/// </summary>
		public void RunGenFakeData()
		{
			// A thread of its own each time: a pool thread named by an earlier replay can't be
			// renamed.
			Task.Factory.StartNew(() =>
			{
				Thread.CurrentThread.Name = " " + HostName + " GenFakeData";

				GenFakeData();
			}, TaskCreationOptions.LongRunning);
		}

		/// <summary>
		/// 扫描设备
		/// </summary>
		public static int ScanDevice()
		{
			int status = 0;
			int FoundCardCount = 0;

			// Online, a successful scan rebuilds dictCard with one card per found host, keyed by
			// CardNO; offline, a single fixed host is used and status stays 0. Dictionary.Add
			// throws if two cards share a CardNO.
			if (!bOffline)
			{
				status = ScanListDevice(ref HostNames, ref FoundCardCount);

				if (status == 0)
				{
					dictCard.Clear();
					AllCardCount = 0;
					for (int i = 0; i < FoundCardCount; i++)
					{
						DAQCard card = new DAQCard();
						card.HostName = HostNames[i];
						dictCard.Add((int)card.CardNO, card);
					}
				}
			}
			else
			{
				dictCard.Clear();
				AllCardCount = 0;
				HostNames = new string[] { "192.168.1.200" };
				for (int i = 0; i < HostNames.Count(); i++)
				{
					DAQCard card = new DAQCard();
					card.HostName = HostNames[i];
					dictCard.Add((int)card.CardNO, card);
				}
			}
			return status;
		}

		/// <summary>
		/// 关闭所有设备
		/// </summary>
		public static new void CloseAllDevices()
		{
			// Disabling each card closes its files before the dictionary is emptied and the base
			// closes the devices.
			foreach (var k in dictCard)
			{
				k.Value.Enable = false;
			}

			dictCard.Clear();
			VK70xNMC.CloseAllDevices();
		}

		public override void DoReConnectAll()
		{
			// Needs a subscriber; invoking the field with none throws NullReferenceException.
			EventscanAndConnect(this, new EventArgs());
		}

		public override void DoEventVoltage()
		{
			SaveVoltageData();
		}

		/// <summary>
		/// 初始化2通道的dat数据存储缓存
		/// </summary>
		private void InitdataMemory()
		{
			// Allocates once per card; later calls keep the existing buffers.
			if (WriteFileBuffers == null)
				WriteFileBuffers = new byte[channels / 2][];
			if (chDatas == null)
			{
				chDatas = new double[channels][];
				for (int ch = 0; ch < channels; ch++)
				{
					chDatas[ch] = new double[DATA_COUNT_PERCH];
				}
				for (int ch = 0; ch < channels / 2; ch++)
				{
					// Each byte buffer holds eight bytes per sample of one channel block, enough
					// for that block as doubles.
					WriteFileBuffers[ch] = new byte[chDatas[ch].Length * 8];
				}
			}
		}

		/// <summary>
		/// 生成4个通道的假数据
		/// </summary>
		private void GenFakeData()
		{
			int Count = 0;
			int fakedatacount = 0;
			int copylength = 0;
			InitdataMemory();

			// Clears the stop signal so a replay after an earlier stop can run; the loop below
			// ends when EventKill is set.
			EventKill.Reset();
			try
			{
				#region 加载共享的数据

				// The file is loaded on the first replay only and kept for later ones.
				if (fakedata == null)
				{
					fakedata = FakeData.LoadDataFromTxt(@"Datasrc\N_Metal_N_Resonance_N.csv");
				}

				#endregion 加载共享的数据

				Stopwatch stopwatch = new Stopwatch();
				stopwatch.Start();

				#region 生成4路假数据

				// Fresh DataProcess objects, so a new replay carries no state from the previous
				// one.
				for (int Cnt = 0; Cnt < channels; Cnt++)
				{
					ListDP[Cnt] = new DataProcess();
				}

				// About one block per 20 ms. A block is copied to all four channels only when a
				// full one remains; otherwise Count returns to 0 and that tick emits nothing. With
				// 2,500 loaded values and 1,000-value blocks, blocks start at 0 and 1,000, then
				// the tick at 2,000 restarts. A file shorter than one block never emits.
				while (!EventKill.WaitOne(20))
				{
					fakedatacount = fakedata.Count() - Count;
					copylength = fakedatacount > chDatas[0].Count() ? chDatas[0].Count() : fakedatacount;
					if (copylength < chDatas[0].Count())
					{
						Count = 0;
					}
					else
					{
						for (int ch = 0; ch < channels; ch++)
						{
							Array.Copy(fakedata, Count, chDatas[ch], 0, copylength);
						}
						DoEventVoltage();
						Count += copylength;
					}
				}


				stopwatch.Stop();
				var t1 = stopwatch.ElapsedMilliseconds;
				LogStorage.Logs.Add(LogLevel.Trace, "消耗时间" + t1.ToString("F4") + " ms   \n ");
				#endregion 生成4路假数据
			}
			catch (Exception ex)
			{
				LogStorage.Logs.Add(LogLevel.Error, ex.Message + "    " + ex.StackTrace + " ");
			}
		}

		private double[][] GetAutoRangeVoltage(double[][] chDatas)
		{
			double[][] result = new double[2][];

			//第一次计算
			//初始化量程缩小数组
			autoRanges[0].AddData(0, chDatas[0]);
			autoRanges[0].AddData(1, chDatas[1]);
			result[0] = autoRanges[0].GetOutPutData();

			//第二次计算
			autoRanges[1].AddData(0, chDatas[2]);
			autoRanges[1].AddData(1, chDatas[3]);
			result[1] = autoRanges[1].GetOutPutData();
			return result;
		}

		private void SaveVoltageData()
		{
			try
			{
				//在3台机器间异步运行
				lock (lockObj) //异步执行,所有的函数内要保证不访问共享变量，要保证独立的性质
				{
					InitdataMemory();

					#region 采集卡数据取到通用数组内

					if (!bOffline)
					{
						// Online, the base's readData matrix is copied into new per-channel
						// arrays; offline, chDatas already holds the replayed block.
						for (int ch = 0; ch < channels; ch++)
						{
							chDatas[ch] = new double[DATA_COUNT_PERCH];
							for (int i = 0; i < DATA_COUNT_PERCH; i++)
							{
								chDatas[ch][i] = readData[ch, i];
							}
						}
					}

					#endregion 采集卡数据取到通用数组内

					#region 两次量程变化的计算

					// Yields two signals: one from channel pair 0-1 and one from channel pair 2-3.
					var autoRangeList = GetAutoRangeVoltage(chDatas);

					#endregion 两次量程变化的计算

					for (int i = 0; i < 2; i++)
					{
						// The count is the byte buffer's length times Marshal.SizeOf of a byte
						// (1), so one block of doubles is copied as raw bytes; each auto-ranged
						// array must hold at least that many doubles.
						System.Buffer.BlockCopy(autoRangeList[i], 0, WriteFileBuffers[i], 0, WriteFileBuffers[i].GetLength(0) * Marshal.SizeOf(WriteFileBuffers[i][0]));
						//线程内写入数据
						ListFIFOFile[i].Write_FIFO_Data(WriteFileBuffers[i]);
						ListWavFile[i].FillBuffer(autoRangeList[i]);
					}

					#region 刷新界面函数

					Stopwatch stopwatch = new Stopwatch();
					stopwatch.Start();
					UpdateChart(autoRangeList);
					var t1 = stopwatch.ElapsedMilliseconds;
					Console.WriteLine("UpdateChart 消耗时间:{0}ms", t1.ToString());
					#endregion 刷新界面函数

					// Splits the FIFO files once the first one has been open for the configured
					// time; the fault rings restart with them.
					var elapsed = System.DateTime.Now - ListFIFOFile[0].StartTime;
					if (elapsed >= MainForm.configValue.spitTime)
					{
						reInitFIFOFiles();
					}
				}
			}
			catch (Exception ex)
			{
				LogStorage.Logs.Add(LogLevel.Error, ex.Message + "    " + ex.StackTrace + " ");
			}
		}

		/// <summary>
		/// Closes then reopens both FIFO files under lockObj; CloseFiFoFiles also empties the first
		/// two fault rings.
		/// </summary>
		public void reInitFIFOFiles()
		{
			lock (lockObj)
			{
				CloseFiFoFiles();
				InitFiFOFiles();
			}
		}

		/// <summary>
		/// Reopens the wave files under lockObj; InitWaveFiles always creates two.
		/// </summary>
		public void reInitWaveFiles()
		{
			lock (lockObj)
			{
				CloseWaveFiles();
				InitWaveFiles(2);
			}
		}

		/// <summary>
		/// Turns each complex FFT bin into its magnitude divided by a fixed 2000.
		/// </summary>
		public double[] Cmp2Mdl(alglib.complex[] input)
		{
			double[] FFTs = new double[input.Length];
			for (int i = 0; i < input.Length; i++)
			{
				FFTs[i] = ToModul(input[i].x, input[i].y) / 2000;    // 2 * input.Length;
			}
			return FFTs;
		}

		/// <summary>
		/// Complex magnitude; for 3 and 4 this gives 5.
		/// </summary>
		public double ToModul(double real, double image)
		{
			return Math.Sqrt(real * real + image * image);
		}

		/// <summary>
		/// Runs once per merged signal; with the two rows from GetAutoRangeVoltage, ch is 0 or 1,
		/// so only the first two entries of ListDP and ListRingArray are used.
		/// </summary>
		private void UpdateChart(double[][] chDatas2)
		{
			var monitorDevice = MainForm.monitorDevices.listMonitorDevices[0];

			// Looks up this card's device name on the first monitor device; CardNO must be a valid
			// index there.
			string MonitorKind = monitorDevice.devices[CardNO].Name;

			int ch;
			int len = chDatas2.GetLength(0);

			var innerData = new DisplayPointArray();
			alglib.complex[] output;
			for (ch = 0; ch < len; ch++)
			{
				innerData = new DisplayPointArray();

				#region FFT数据计算

				Stopwatch stopwatch = new Stopwatch();
				stopwatch.Start();
				// fftr1d returns the full complex spectrum, one bin per input sample.
				alglib.fftr1d(chDatas2[ch], out output);
				var modulArray = Cmp2Mdl(output);
				stopwatch.Stop();
				var t1 = stopwatch.ElapsedMilliseconds;
				Console.WriteLine("Cmp2Mdl  消耗时间:{0}ms", t1.ToString());
				#endregion FFT数据计算

				#region 赋值

				innerData.Line1Display = chDatas2[ch];
				innerData.Line1FFTDisplay = modulArray;

				#endregion 赋值

				#region spectral anomalies sensors（光谱异常检测）

				// checkError gets its own copy, so any change it makes stays off the array that is
				// displayed and stored.
				var arrLength = chDatas2[ch].Length;
				double[] voltageIns = new double[arrLength];
				Array.Copy(chDatas2[ch], voltageIns, arrLength);
				bool anomaly = false; int anomalyint = 0;
				ListDP[ch].checkError(MonitorKind, voltageIns, out anomaly, out anomalyint);

				#endregion spectral anomalies sensors（光谱异常检测）

				#region 计算二分之一的长度的FFT数组

				// Keeps the first half of the bins. FFTRingArray reads indexes up to 4899, so each
				// signal needs at least 9,800 samples, or AddData logs an index error.
				var SpectralLen = modulArray.Length / 2;
				double[] Spectral = new double[SpectralLen];
				Array.Copy(modulArray, Spectral, SpectralLen);

				#endregion 计算二分之一的长度的FFT数组

				#region 发送到database

				stopwatch.Restart();
				if (!bOffline)
				{
					WriteFluxDB(innerData, HostName, ch.ToString(), anomaly, anomalyint);
				}
				stopwatch.Stop();

				t1 = stopwatch.ElapsedMilliseconds;
				Console.WriteLine("WriteFluxDB  消耗时间:{0}ms", t1.ToString());
				#endregion 发送到database

				#region 写界面

				//无论如何先计算入队
				var Enqueresult = ListRingArray[ch].AddData(Spectral);

				//判断是否是等于当前curve的
				if (CardNO == MainForm.SelectCardID && ch == MainForm.SelectCardChannel)
				{
					//写发送容器
					lock (FFT_AmpLock)
					{
						MainForm.FFT_Amp = Spectral[70];
					}

					#region 界面现实的计算

					// The six values checkError produced for this channel go to the display queues
					// in this fixed order, only for the card and channel selected in MainForm.
					MainForm.PowerQueues[0].Enqueue(ListDP[ch].Mel1);
					MainForm.PowerQueues[1].Enqueue(ListDP[ch].Mel2);
					MainForm.PowerQueues[2].Enqueue(ListDP[ch].Time1);
					MainForm.PowerQueues[3].Enqueue(ListDP[ch].Time2);
					MainForm.PowerQueues[4].Enqueue(ListDP[ch].spectral1);
					MainForm.PowerQueues[5].Enqueue(ListDP[ch].spectral2);
					MainForm.drawLinedataQueue.Enqueue(innerData);

					#endregion 界面现实的计算
				}

				#endregion 写界面
			}
		}

		/// <summary>
		/// Returns the RMS of the time signal; for samples 3 and 4, (9 + 16) / 2 = 12.5, whose root
		/// is about 3.54.
		/// </summary>
		private double GetAmptitude(DisplayPointArray innertData)
		{
			double dbDB1 = 0.0;
			double P_ref = 20E-6;
			double pressure = 0;

			#region 计算声压

			var arr = innertData.Line1Display;
			var len = arr.Count();
			double res = 0;
			for (int i = 0; i < len; i++)
			{
				res += (arr[i] * arr[i]);
			}
			res /= len;
			pressure = Math.Sqrt(res);
			dbDB1 = 20 * Math.Log10(pressure / P_ref);

			#endregion 计算声压

			return pressure;
		}

		/// <summary>
		/// Fills each key of dictFFT, read as a bin index, with that bin's magnitude. The pairs are
		/// copied to a list first, so values can be written without changing the dictionary being
		/// enumerated; every key must be below the spectrum length.
		/// </summary>
		private void FillDict(WriteFluxDB fluxDB, double[] FFTpoints)
		{
			var Dictlist = fluxDB.dictFFT.ToList();
			for (int i = 0; i < fluxDB.dictFFT.Count; i++)
			{
				var node = Dictlist[i];
				var IndexKey = node.Key;
				var value = FFTpoints[IndexKey];
				fluxDB.dictFFT[IndexKey] = (float)value;
			}
		}

		private void WriteFluxDB(DisplayPointArray innertData, string Device, string channel, bool anomaly, int anomalyInt)
		{
			var voltageNode = innertData.Line1Display;
			var modulNode = innertData.Line1FFTDisplay;
			// Max throws on an empty signal, and being outside the try, that exception reaches
			// SaveVoltageData's catch.
			double PV = voltageNode.Max();
			double RMS = AutoRange.GetRMS(voltageNode);

			try
			{
				var fluxDB = MainForm.fluxDB;

				#region FFTv

				FillDict(fluxDB, modulNode);

				#endregion

				#region features

				// Bin 0 of the magnitude spectrum is the DC term.
				var dc = modulNode[0];
				fluxDB.Write_features(anomaly, anomalyInt, (float)dc, (float)PV, (float)RMS, Device, channel);

				#endregion

				#region 漏磁

				// Spike events are written only for blocks that checkError flags.
				if (anomaly)
				{
					fluxDB.spike_events((float)RMS, Device, channel);
				}

				#endregion

				#region spectrogram

				fluxDB.Write_spectrogram(Device, channel);

				#endregion

				#region 时间波形

				var amp = (float)GetAmptitude(innertData);
				fluxDB.Wirte_waveform(Device, channel, amp);

				#endregion
			}
			catch (Exception ex)
			{
				LogStorage.Logs.Add(LogLevel.Error, ex.Message + "\n" + ex.StackTrace);
			}
		}

		/// <summary>
		/// Opens FIFO files, then rings, then wave files; InitRingArray throws if Threashold is
		/// unset or too short.
		/// </summary>
		private void InitFiles(int m_chlCnt)
		{
			//初始化文件
			InitFiFOFiles();
			//初始化环队列
			InitRingArray(m_chlCnt);
			//初始化写wave文件
			InitWaveFiles(m_chlCnt);
		}

		private void InitRingArray(int m_chlCnt)
		{
			ListRingArray = new List<FFTRingArray>(m_chlCnt);
			for (int i = 0; i < m_chlCnt; i++)
			{
				var item = new FFTRingArray(RingSize);
				item.Threshold = Threashold[i];
				item.Tag = i;
				item.ErrorNotify += ErrorNotifyHandler;
				ListRingArray.Add(item);
			}
		}

		private void InitWaveFiles(int m_chlCnt)
		{
			// Always two wave files, one per merged signal, whatever m_chlCnt is; the index passed
			// is the list's count, so 0 then 1.
			ListWavFile = new List<WaveFile>(2);
			for (int i = 0; i < 2; i++)
			{
				WaveFile waveFile = new WaveFile(len: 1000, freq: SAMPLING_RATE);
				waveFile.Init_Write_Stream(CardNO, ListWavFile.Count);
				// Both counts are seconds times SAMPLING_RATE; for example, 10 s at 1,000 Hz gives
				// 10,000 total samples.
				var totalSamples = MainForm.configValue.SaveSampleTimeSecond * SAMPLING_RATE;
				var OnceSamples = MainForm.configValue.PerSampleTimeSecond * SAMPLING_RATE;
				waveFile.SetPointCnt(totalSamples, OnceSamples);
				ListWavFile.Add(waveFile);
			}
		}

		private void InitFiFOFiles()
		{
			// A new list each time, so the old file objects must be closed before this runs, as
			// reInitFIFOFiles does.
			ListFIFOFile = new List<FIFO_IO_FILE>(2);
			for (int i = 0; i < 2; i++)
			{
				var FIFO_IO = new FIFO_IO_FILE();
				FIFO_IO.Init_Write_Stream(CardNO, ListFIFOFile.Count);
				ListFIFOFile.Add(FIFO_IO);
				FIFO_IO.EventCloseFile += doEventClose;
			}
		}

		private void doEventClose(object sender, EventArgs e)
		{
		}

		private void CloseFiFoFiles()
		{
			// For each FIFO file, also clears the ring of the same index so its average restarts
			// with the new files.
			for (int i = 0; i < ListFIFOFile.Count; i++)
			{
				ListFIFOFile[i].CloseFile();
				ListRingArray[i].Clear();
			}
		}

		private void CloseWaveFiles()
		{
			for (int i = 0; i < ListWavFile.Count; i++)
			{
				ListWavFile[i].CloseFile();
			}
		}

		private void CloseFiles()
		{
			CloseFiFoFiles();
			CloseWaveFiles();
		}

		/// <summary>
		/// Tag holds the channel index set in InitRingArray. The message numbers card and channel
		/// from 1, so CardNO 0 and channel 1 read as card 1, channel 2.
		/// </summary>
		private void ErrorNotifyHandler(object sender, EventArgs e)
		{
			var ring = sender as FFTRingArray;
			var channel = (int)ring.Tag;
			string[] aliasName = { "2#主变", "灯泡头", "灯泡体", "排水环" };
			var eventArgs = e as ErrorArgs;
			var errorMessage = string.Format("{0}#采集卡{1}通道出现故障!", CardNO + 1, channel + 1);
			LogStorage.Logs.Add(LogLevel.MOTOR_Error, errorMessage);
		}
	};
}
