/*
 * Runs the main monitoring window. At load it connects the relay card and switches all relays on,
 * builds the device tree from MonitorDevices.json, scans the acquisition cards in the background,
 * and sets up the waveform, spectrum, feature-trend and log views. A background thread started by
 * the connect handler polls drawLinedataQueue and PowerQueues and hands each draw to the UI thread
 * with Invoke, where DrawLineFun and DrawPowerChart plot one block at a time. Connecting enables
 * the cards whose configuration entry is enabled, and disconnecting disables them all and ends the
 * draw loop. A card's EventscanAndConnect event leads to RescanAndConnect, which power-cycles the
 * relays, rescans and reconnects.
 */
using CommonLib.Config;
using CommonLib.DAQ;
using CommonLib.LOG;
using CommonLib.WavFile;
using DataCollectionSystem.Properties;
using Newtonsoft.Json;
using NWaves.FeatureExtractors;
using NWaves.FeatureExtractors.Base;
using NWaves.FeatureExtractors.Multi;
using NWaves.FeatureExtractors.Options;
using NWaves.Filters.BiQuad;
using NWaves.Filters.Fda;
using NWaves.Operations;
using NWaves.Signals;
using NWaves.Windows;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZedGraph;

namespace DataCollectionSystem
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Shared by the whole program; Form1_Load calls Init on it with the server list from
        /// configValue.
        /// </summary>
        public static WriteFluxDB fluxDB = new WriteFluxDB();
        /// <summary>
        /// Two-property record whose ToString joins the name and the occupation with a colon and a
        /// space.
        /// </summary>
        private class Person
        {
            public string Name { get; set; }

            public string Occupation { get; set; }

            public override string ToString()
            {
                // For example, Name "A" and Occupation "B" give "A: B".
                return Name + ": " + Occupation;
            }
        }

        /// <summary>
        /// Pairs a login with a count; ToString right-aligns the login in a 20-character field.
        /// </summary>
        private class Contributor
        {
            public string Login { get; set; }

            public short Contributions { get; set; }

            public override string ToString()
            {
                // The {0,20} pads on the left, so a login "abc" with 5 contributions gives 17
                // spaces, then "abc: 5 contributions".
                return string.Format("{0,20}: {1} contributions", Login, Contributions);
            }
        }

        /// <summary>
        /// Created and connected in Form1_Load. RescanAndConnect uses it to power-cycle, and
        /// FormClosing switches it off, so it is null before the form loads.
        /// </summary>
        public IOCard RelayCard = null;

        /// <summary>
        /// InitializeComponent must run first, because every control field is null until it does.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// Cards found by the last scan that have a configuration entry. LoadDeviceConfig clears
        /// and refills it on each scan; 4 is only the starting capacity.
        /// </summary>
        public static List<DAQCard> ListDAQCards { get; private set; } = new List<DAQCard>(4);

        // The cards' threads enqueue and the UI thread dequeues, so each chart queue is
        // synchronized.
        public static Queue drawLinedataQueue = Queue.Synchronized(new Queue());

        /// <summary>
        /// Only DrawBarChart reads it, and it expects each element to be a double[] with at least
        /// as many values as BarName has names.
        /// </summary>
        public static Queue drawBarChartdataQueue = new Queue();

        /// <summary>
        /// Six queues, one per feature chart. DrawPowerChart pairs PowerQueues[i] with ZedPowers[i]
        /// and listPoints[i] by index, so all three need the same length and order.
        /// </summary>
        public static List<Queue> PowerQueues = new List<Queue> { Queue.Synchronized(new Queue()), Queue.Synchronized(new Queue()), Queue.Synchronized(new Queue()), Queue.Synchronized(new Queue()), Queue.Synchronized(new Queue()), Queue.Synchronized(new Queue()) };

        /// <summary>
        /// Reassigned in ShowZedLine and again on each pass of InitChartPower. Since InitChartPower
        /// runs last in Form1_Load, after load this holds the curve of the last chart in ZedPowers.
        /// </summary>
        LineItem curve1;
        LineItem curve2_1;
        //同时显示两个线
        PointPairList list1 = new PointPairList();
        /// <summary>
        /// list1 and list2_1 are the point lists handed to AddCurve, so clearing and refilling them
        /// changes what the waveform and spectrum charts show.
        /// </summary>
        PointPairList list2_1 = new PointPairList();

        /// <summary>
        /// The thread that runs DrawChart. 联机 starts a new one only when this is null or has ended.
        /// </summary>
        private Thread threadDraw = null;

        public static int _selectCard = 0;

        /// <summary>
        /// Set when a channel node is picked in the tree. SelectCardID becomes -1 when the parent
        /// node's host name matches no card in ListDAQCards.
        /// </summary>
        public static int SelectCardID = 0;
        public static int SelectCardChannel = 0;

        public static object FFT_Amp = 0;
        /// <summary>
        /// Its length drives the loops in InitBarChart and DrawBarChart, so Barcolors and
        /// barPointLists need at least as many entries.
        /// </summary>
        private string[] BarName = new string[] { "能量特征1", "能量特征2", "融合特征1", "融合特征2", "融合特征3", "融合特征4" };

        private System.Drawing.Color[] Barcolors = new System.Drawing.Color[] { System.Drawing.Color.Blue, System.Drawing.Color.Green, System.Drawing.Color.Yellow, System.Drawing.Color.YellowGreen
            , System.Drawing.Color.Gold , System.Drawing.Color.DeepPink };

        /// <summary>
        /// Created by InitBarChart; DrawBarChart clears and refills them, so InitBarChart must run
        /// before the first bar update.
        /// </summary>
        private PointPairList[] barPointLists = new PointPairList[6];
        /// <summary>
        /// Created by InitChartPower with one list per chart in ZedPowers; each list is the point
        /// list of that chart's only curve.
        /// </summary>
        private List<PointPairList> listPoints = null;

        /// <summary>
        /// The order fixes which PowerQueues index feeds which chart, and it matches the
        /// PowerTitle, YTitle and maxYScale arrays in InitChartPower.
        /// </summary>
        private ZedGraphControl[] ZedPowers = null;

        /// <summary>
        /// 1000 points; the field x starts from this value.
        /// </summary>
        private static int _maxPointNumber = 1000;

        /// <summary>
        /// Keeps DrawChart looping. disconnectAll clears it, and the loop ends at its next check.
        /// </summary>
        private bool bRunDraw = false;
        private double x = _maxPointNumber;

        List<InsertDataBaseData> tbInertData = new List<InsertDataBaseData>();
        /// <summary>
        /// Read once from DeviceConfig.json when the class is first used. Its cardInfos entries are
        /// matched to the tree's card nodes by index and to cards by HostName.
        /// </summary>
        public static ConfigValue configValue = ConfigValue.InitConfig("DeviceConfig.json");

        /// <summary>
        /// True while a power cycle is running. It is read and set under shutdownLock and cleared
        /// by the cycle task when the reconnect is done.
        /// </summary>
        private static volatile bool bShutdown = false;
        private static readonly object shutdownLock = new object();

        /// <summary>
        /// Does the slow scan on a pool thread and resumes on the caller's context to show the
        /// result. Form1_Load does not await it, so the rest of Form1_Load, including turning off
        /// the cross-thread check, runs while the worker sleeps. LoadDeviceConfig therefore writes
        /// the tree from the worker after that check is already off.
        /// </summary>
        private async Task<bool> Scan()
        {
            await Task.Run(() =>
            {
                Thread.Sleep(2000);
     
                // The scan fills DAQCard.dictCard, and LoadDeviceConfig then looks up each
                // configured host in it.
                DAQCard.ScanDevice();
                LoadDeviceConfig();
            });
            // The count is of every device the scan found, so it can differ from the number of
            // configured cards added to ListDAQCards.
            string info = string.Format("采集卡搜索完成,发现{0}个设备", DAQCard.dictCard.Count);

            notifyIcon.Visible = true;
            notifyIcon.ShowBalloonTip(1000, "发现设备：", info, ToolTipIcon.Info);

            // 联机 is enabled even when nothing was found; with an empty ListDAQCards the connect
            // handler then does nothing.
            联机CToolStripMenuItem.Enabled = true;
            断开DToolStripMenuItem.Enabled = false;

            return true;
        }

        /// <summary>
        /// Called from a card's fault event. Only the first call of an overlapping series queues a
        /// power cycle; the rest return at once. The result is the flag read after queuing, and
        /// DoReScanAndConnect discards it.
        /// </summary>
        private bool RescanAndConnect()
        {
            // The flag is checked and set in one step, before the task is queued, so a second
            // fault event arriving before the power cycle ends finds it set and queues no other.
            bool bCycle;
            lock (shutdownLock)
            {
                bCycle = !bShutdown;
                bShutdown = true;
            }
            if (bCycle)
            {
                Task.Run(async () => 
                {
                    // This runs on a pool thread. It stops the draw loop and disables every card
                    // before the devices are closed, so no card is enabled while its device goes
                    // away.
                    disconnectAll();
                    DAQCard.CloseAllDevices();

                    // All relays stay off for 25 seconds, then stay on for one second before the
                    // rescan starts.
                    RelayCard.RelayCtrlOffAll();
                    Thread.Sleep(25000);
                    RelayCard.RelayCtrlOnAll();
                    Thread.Sleep(1000);

                    // Scan rebuilds ListDAQCards from the new scan. The connect handler
                    // below only has cards to enable once that has finished.
                    await this.Scan();
                    //启动连接
                    联机CToolStripMenuItem_Click(this, new EventArgs());
                    // Clearing the flag only after the reconnect means a fault event raised during
                    // the scan or reconnect starts no second cycle.
                    bShutdown = false;
                });
            }

            return bShutdown;
        }


        /// <summary>
        /// LoadDeviceConfig subscribes this to each card's EventscanAndConnect, so any card's event
        /// starts the same power cycle.
        /// </summary>
        private void DoReScanAndConnect(object sender, EventArgs e)
        {
            RescanAndConnect();
        }

        #region 动态部分的参数
        /// <summary>
        /// The order of these steps matters. The relay card powers the devices before they are
        /// scanned, and LoadDevices builds the tree nodes that LoadDeviceConfig, run inside Scan,
        /// labels by index.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            //初始化继电器
            RelayCard = new IOCard();
            // Host and port come from DeviceConfig.json; this runs on the UI thread during load.
            RelayCard.Connect(configValue.IOCardIP, configValue.IOCardPort);
            RelayCard.RelayCtrlOnAll();
            LoadDevices();
            //搜索设备
            Scan();
            tabControl1.Alignment = TabAlignment.Left;
            // The scan task updates the tree control directly. This
            // switch turns off the cross-thread check that would otherwise throw.
            Control.CheckForIllegalCrossThreadCalls = false;
            // ShowZedLine and ShowZedLine2 each add one curve bound to list1 or list2_1; the draw
            // methods only refill those lists.
            ShowZedLine();
            ShowZedLine2();

            // Runs after ShowZedLine, so curve1 ends up pointing at the last trend chart's curve.
            InitChartPower();
            treeDevices.ExpandAll();

            //初始化事件选项卡
            InitLog();

            // The servers come from the same configuration loaded into configValue.
            fluxDB.Init(configValue.InflexDBServers);
        }

        /// <summary>
        /// Turns zedPower8 into a six-bar chart. Clearing its CurveList removes whatever curve was
        /// on it, including the trend curve InitChartPower adds, so whichever of the two runs last
        /// decides what zedPower8 shows.
        /// </summary>
        private  void InitBarChart()
        {
            zedPower8.GraphPane.CurveList.Clear();
            zedPower8.GraphPane.GraphObjList.Clear();
            GraphPane myPanel = zedPower8.GraphPane;
            myPanel.Title.Text = "多源融合特征值";
            myPanel.XAxis.Title.Text = "";
            myPanel.XAxis.Title.IsVisible = false;
            myPanel.XAxis.Scale.Min = 0.0;
          
            myPanel.YAxis.Title.Text = "";
            myPanel.YAxis.Title.IsVisible = false;

            for (int x = 0; x < BarName.Length; x++)
            {
                barPointLists[x] = new PointPairList();
                // One point per bar at x 0 with height x + 1, so the bars start at heights 1 to 6
                // until DrawBarChart sets real values.
                barPointLists[x].Add(0, x + 1);

                myPanel.AddBar(BarName[x], barPointLists[x], Barcolors[x]);
            }
            string[] labels = { "1", "2" };
            myPanel.XAxis.Scale.TextLabels = labels;

            // With a text axis, points are placed by position and labelled from TextLabels instead
            // of by their x values.
            myPanel.XAxis.Type = AxisType.Text;
        }

        /// <summary>
        /// Configures the six feature-trend charts in one loop. Each chart gets one curve over its
        /// own listPoints entry and a title, unit and starting Y maximum taken from the arrays
        /// below by the same index.
        /// </summary>
        private void InitChartPower()
        {
            listPoints = new List<PointPairList>()
            { new PointPairList(),new PointPairList(),new PointPairList()
            ,new PointPairList(),new PointPairList(),new PointPairList()
            };

            string[] PowerTitle = { "倒谱特征1", "倒谱特征2", "短时能量", "过零率", "质心", "谱熵" };
            string[] YTitle = { "值", "值", "值", "%", "Hz", "值" };
            // Starting tops of the Y axes only; DrawPowerChart replaces Min and Max from each
            // array it draws.
            double[] maxYScale = { 1, 1, 0.5, 0.5, 5000, 2 };

            ZedPowers = new ZedGraphControl[] { zedRMS, zedPower4, zedPower5, zedPower6, zedPower7, zedPower8   };
            for (int i = 0; i < ZedPowers.Length; i++)
            {
                ZedGraphControl Zed = ZedPowers[i];
                GraphPane pane = Zed.GraphPane;
                // The curve keeps a reference to listPoints[i], so DrawPowerChart updates this
                // chart by refilling that list.
                curve1 = pane.AddCurve("", listPoints[i], Color.LimeGreen, SymbolType.Default);

                curve1.Line.Width = 2.0f;
                pane.IsPenWidthScaled = true;
                pane.Fill = new Fill(Color.DarkSeaGreen, Color.DarkSeaGreen);
                Zed.MasterPane.Fill.IsVisible = true;
                Zed.GraphPane.Chart.Fill.IsVisible = true;

                pane.Title.Text = PowerTitle[i];
                pane.Title.IsVisible = true;

                pane.YAxis.Title.Text = YTitle[i];
                pane.YAxis.Color = Color.White;
                pane.Y2Axis.Title.Text = "";

                pane.Chart.Fill = new Fill(Color.FromArgb(0, 1, 65), Color.FromArgb(0, 1, 65), 45.0f);

                pane.YAxis.IsVisible = true;
                pane.YAxis.CrossAuto = true;
                pane.YAxis.Scale.FontSpec.Size = 9;
                pane.XAxis.Scale.FontSpec.Size = 9;
                pane.Y2Axis.Scale.FontSpec.Size = 9;
                pane.YAxis.Scale.MajorStep = 0.05;
                pane.YAxis.Scale.Min = -0.5;
                pane.YAxis.Scale.Max = maxYScale[i];
                pane.YAxis.Scale.MinorStepAuto = true;
                pane.Y2Axis.Scale.MinorStepAuto = true;
                pane.Y2Axis.Scale.MajorStep = 0.1;
                pane.Y2Axis.Scale.Min = -0.5;
                pane.Y2Axis.Scale.Max = 0.5;
                pane.Y2Axis.Scale.MinorStepAuto = true;
                pane.Y2Axis.IsVisible = false;
                pane.Y2Axis.Scale.MinorStep = 0.1;
                pane.YAxis.Scale.MinorStep = 0.5;

                pane.Y2Axis.MajorTic.IsOpposite = false;
                pane.YAxis.MajorTic.IsOpposite = false;
                // X values on these charts are OLE Automation times from DateTime.ToOADate, shown
                // with the HH:mm:ss format set below.
                pane.XAxis.Type = ZedGraph.AxisType.Date;

                pane.XAxis.Title.Text = "";
                pane.XAxis.Title.FontSpec.FontColor = System.Drawing.Color.White;
                pane.YAxis.Title.FontSpec.FontColor = System.Drawing.Color.White;
                pane.Y2Axis.Title.FontSpec.FontColor = System.Drawing.Color.White;
                // Placeholder bounds; DrawPowerChart sets Min and Max from the time span of each
                // array.
                pane.XAxis.Scale.Min = 0;
                pane.XAxis.Scale.Max = 3600;
                pane.XAxis.Scale.MinorStep = 1000;
                pane.XAxis.Scale.MajorStep = 1000;
                pane.XAxis.Scale.IsVisible = true;
                pane.XAxis.Scale.FontSpec.Size = 12;
                pane.YAxis.Scale.FontSpec.Size = 12;
                pane.Y2Axis.Scale.FontSpec.Size = 12;
                pane.XAxis.MajorGrid.IsVisible = true;
                pane.XAxis.MajorGrid.Color = System.Drawing.Color.White;
                pane.YAxis.MajorGrid.IsVisible = true;
                pane.XAxis.MajorGrid.Color = Color.FromArgb(100, 120, 120);
                pane.YAxis.MajorGrid.Color = Color.FromArgb(120, 120, 120);
                pane.Chart.Border.Color = Color.White;
                pane.XAxis.Scale.FontSpec.FontColor = Color.White;
                // Turning the step autos back on after the fixed steps above lets ZedGraph pick
                // the steps itself on AxisChange.
                pane.XAxis.Scale.MajorStepAuto = true;
                pane.XAxis.Scale.MinorStepAuto = true;
                pane.YAxis.Scale.MajorStepAuto = true;
                pane.YAxis.Scale.MinorStepAuto = true;
                pane.XAxis.Type = ZedGraph.AxisType.Date;
                pane.XAxis.Scale.Format = "HH:mm:ss";
                pane.YAxis.Scale.FontSpec.FontColor = Color.White;
                pane.Y2Axis.Scale.FontSpec.FontColor = Color.White;
                pane.YAxis.MajorGrid.DashOff = 3;
                pane.Y2Axis.MajorGrid.DashOff = 3;

                Zed.AxisChange();
                Zed.IsShowPointValues = false;
                Zed.AxisChange();
                Zed.Invalidate();
            }
        }

        /// <summary>
        /// For each queue that holds data, takes one array and plots it as one value per second,
        /// ending at the time captured on entry. For example, 60 values at time T plot from T-60 s
        /// to T-1 s, and the X axis runs from T-60 s to T.
        /// </summary>
        private void DrawPowerChart()
        {
            DateTime CurrendDateTime = DateTime.Now;
            try
            {
                System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
                stopwatch.Start();

                for (int index = 0; index < PowerQueues.Count; index++)
                {
                    // Every chart in one call shares the same end time, so their X axes line up.
                    DateTime DataFinishTime = CurrendDateTime;

                    ZedGraphControl Zed = ZedPowers[index];

                    Queue queue = PowerQueues[index];


                    // Only one array per queue is taken per call; any others wait for later calls.
                    if (queue.Count > 0)
                    {
                        //每次都要清空 不然会跟随数据增多而减慢速度
                        PointPairList list = listPoints[index];
                        list.Clear();

                        

                        // An element that is not a double[] gives null here, and the next line
                        // then throws; the catch logs it.
                        double[] AlarmData = queue.Dequeue() as double[];


                        // The array length is taken as whole seconds, for example 60 values give
                        // one minute.
                        TimeSpan times = new TimeSpan(0, 0, AlarmData.Count() );

                        DataFinishTime -= times;

                        TimeSpan PointTimes = new TimeSpan(0, 0, 1);


                        // An empty array makes Max throw, and the catch then skips the remaining
                        // charts for this call.
                        double MaxPowerValue = AlarmData.Max();

                        double MinPowerValue = AlarmData.Min();

                        GraphPane pane = Zed.GraphPane;

                        // The top of the Y axis gets 20 % headroom above the largest value. For
                        // example, a maximum of 2 gives 2.4, and a maximum of -2 gives -1.6.
                        if (MaxPowerValue < 0)
                            pane.YAxis.Scale.Max = MaxPowerValue * 0.8f;
                        else
                            pane.YAxis.Scale.Max = MaxPowerValue * 1.2f;

                        // Gives 10 % room below the smallest value: a minimum of 2 gives 1.8, and
                        // a minimum of -2 gives -2.2.
                        if (MinPowerValue < 0)
                            pane.YAxis.Scale.Min = MinPowerValue * 1.1f;
                        else
                            pane.YAxis.Scale.Min = MinPowerValue * 0.9f;

                        pane.XAxis.Scale.Min = DataFinishTime.ToOADate();

                        for (int i = 0; i < AlarmData.Length; i++)
                        {

                            double y = AlarmData[i];
                            // OLE dates count days, so each one-second step adds 1/86400 to x.
                            double xx = DataFinishTime.ToOADate();

                            DataFinishTime += PointTimes;

                            list.Add(new PointPair(xx, y));
                        }

                        pane.XAxis.Scale.Max = DataFinishTime.ToOADate();

                        Zed.AxisChange();
                        // Refresh repaints at once, which is why this is done inside the Invoke
                        // from DrawChart.
                        Zed.Refresh();
                    }

                }


                stopwatch.Stop();

                double dppTime = stopwatch.ElapsedMilliseconds;
                string sPPtime = string.Format("显示消耗时间{0}ms", dppTime.ToString("F3"));
            }
            catch (Exception ex)
            {
                // Errors go to the shared log store, so they appear in the log tabs and the method
                // returns without rethrowing.
                LogStorage.Logs.Add(LogLevel.Error, ex.Message + ex.StackTrace);
            }
        }


            /// <summary>
            /// Sets each bar of zedPower8 to the matching value of one dequeued array. An array
            /// shorter than BarName makes the loop throw, and the catch logs the exception.
            /// </summary>
            private void DrawBarChart()
        {
            try
            {
                int i = 0;
                System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
                stopwatch.Start();

                if (drawBarChartdataQueue.Count > 0)
                {
                    GraphPane pane = zedPower8.GraphPane;
                    double[] AlarmData = drawBarChartdataQueue.Dequeue() as double[];


                    for (i = 0; i < BarName.Length; i++)
                    {
                        barPointLists[i].Clear();
                        // Each bar list holds a single point at x 0, so its y value is the bar's
                        // height.
                        barPointLists[i].Add(0, AlarmData[i]);
                    }          
                    zedPower8.AxisChange();
                    zedPower8.Refresh();
                }
                else
                {

                }

                stopwatch.Stop();

                double dppTime = stopwatch.ElapsedMilliseconds;
                string sPPtime = string.Format("显示消耗时间{0}ms", dppTime.ToString("F3"));
            }
            catch (Exception ex)
            {
                LogStorage.Logs.Add(LogLevel.Error, ex.Message + ex.StackTrace);
            }
        }
        #endregion

        /// <summary>
        /// Sets the waveform chart's X axis to 0..maxPoint with a major tick every stepPoint and
        /// five minor ticks per major. For example, 10000 and 1000 give a minor step of 200. It
        /// then empties the curve.
        /// </summary>
        private void SetLineShowParam(double maxPoint, double stepPoint)
        {
            //X轴设置
            GraphPane pane = zedGraphControl_Amp.GraphPane;

            pane.XAxis.Scale.Min = 0;
            pane.XAxis.Scale.Max = maxPoint;
            pane.XAxis.Scale.MinorStep = stepPoint / 5;
            pane.XAxis.MinorTic.IsInside = true;							//X轴小间隔线
            pane.XAxis.MajorGrid.DashOff = 1;								//X轴大间隔线
            pane.XAxis.Scale.MajorStep = stepPoint;
            // A magnitude of 0 keeps ZedGraph from scaling the tick labels by a power of ten.
            pane.XAxis.Scale.Mag = 0;

            ClearLine();
        }

        

        /// <summary>
        /// Builds the tree with three levels from the first entry of MonitorDevices.json: a root,
        /// one node per device, and one node per channel. treeView1_AfterSelect relies on channel
        /// nodes being at level 2. A missing file makes ReadAllText throw, and nothing here catches
        /// it.
        /// </summary>
        private void LoadDevices()
        {
            treeDevices.Nodes.Clear();
            string FileName = "MonitorDevices.json";
            string jsonString = File.ReadAllText(FileName);
          
            // Kept in a static field because LoadDeviceConfig reads the device names from it again
            // on each scan.
            monitorDevices = JsonConvert.DeserializeObject<ListMonitorDevices>(jsonString);
            if (monitorDevices.listMonitorDevices.Count > 0)
            {
                MonitorDevices monitorDevice = monitorDevices.listMonitorDevices[0];
                TreeNode devicesRoot = new TreeNode(monitorDevice.Name);
                treeDevices.Nodes.Add(devicesRoot);
                foreach (MonitorDevice device in monitorDevice.devices)
                {
                    TreeNode cardNode = new TreeNode(device.Name);
                    devicesRoot.Nodes.Add(cardNode);

                    foreach (DeviceChannel channel in device.DeviceChannels)
                    {
                        TreeNode channelNode = new TreeNode(channel.Name);
                        cardNode.Nodes.Add(channelNode);
                    }
                }
            }
        }


        /// <summary>
        /// Null until LoadDevices runs; LoadDeviceConfig assumes it is set.
        /// </summary>
        public static ListMonitorDevices monitorDevices = null;  

        /// <summary>
        /// Pairs configured card i with tree card node i. It adds a scanned card to ListDAQCards
        /// and tags and labels the node with the host name. The configuration and the JSON device
        /// list need the same order, and if the tree has fewer card nodes, indexing throws and the
        /// remaining cards are skipped.
        /// </summary>
        private void LoadDeviceConfig()
        {
            try
            {
                int CardCount = configValue.cardInfos.Count;
                // The list is rebuilt on each scan; disconnecting keeps it, so 联机 works again.
                ListDAQCards.Clear();
                for (int i = 0; i < CardCount; i++)
                {
                    string cardIP = configValue.cardInfos[i].HostName;
                    // A null result means the scan did not find this host; the card is left out of
                    // the list, but its tree node is still labelled.
                    DAQCard Card = DAQCard.GetCard(cardIP);
                    if (Card != null)
                    {
                        Card.Threashold = configValue.cardInfos[i].threashold;
                        // This event is what starts RescanAndConnect for this card.
                        Card.EventscanAndConnect += new EventHandler(DoReScanAndConnect);
                        ListDAQCards.Add(Card);
                    }
                    treeDevices.Nodes[0].Nodes[i].Tag = configValue.cardInfos[i].HostName;
                    // The label is set from the device name, so a rescan does not append the host
                    // name again.
                    treeDevices.Nodes[0].Nodes[i].Text = string.Format("{0}-{1}", monitorDevices.listMonitorDevices[0].devices[i].Name, configValue.cardInfos[i].HostName);
                    treeDevices.Nodes[0].Nodes[i].Tag = configValue.cardInfos[i].HostName;
                }
                treeDevices.Nodes[0].Nodes[0].ImageIndex = 0;
            }
            catch (Exception ex)
            {
                LogStorage.Logs.Add(LogLevel.Error, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// 显示波形
        /// </summary>
        private void DrawChart()
        {
            drawLinedataQueue.Clear();
            bRunDraw = true;
            while (bRunDraw)
            {
                Thread.Sleep(1);
                // The charts draw on the UI thread: libgdiplus under Mono corrupts its state when
                // two threads draw at once.
                if (drawLinedataQueue.Count > 0 || PowerQueues.Any(queue => queue.Count > 0))
                    Invoke(new Action(() => { DrawLineFun(); DrawPowerChart(); }));
            }
        }
       
        /// <summary>
        /// 画曲线
        /// </summary>
        private void DrawLineFun()
        {
            try
            {
                if (drawLinedataQueue.Count > 0)
                {
                    Console.WriteLine("入队列中数据数:{0}", drawLinedataQueue.Count);

                    double[] VolArray;
                    double[] FFTArray;
                    double[] PointNumbers;
                    double[] Freq;

                    DisplayPointArray vol;

                    // The queue is synchronized: the cards' threads enqueue without this lock.
                    lock (this)
                    {
                        vol = drawLinedataQueue.Dequeue() as DisplayPointArray;
                    }

                    Console.WriteLine("出队列中数据数:{0}", drawLinedataQueue.Count);

                    // Elements that are not DisplayPointArray give null and are dropped without
                    // drawing.
                    if (vol != null)
                    {
                        VolArray = new double[vol.Line1Display.Length];
                        FFTArray = new double[vol.Line1FFTDisplay.Length];
                        PointNumbers = new double[vol.Line1Display.Length];
                        Freq = new double[vol.Line1Display.Length];

                        for (int i = 0; i < vol.Line1Display.Length; i++)
                        {
                            VolArray[i] = vol.Line1Display[i];
                            FFTArray[i] = vol.Line1FFTDisplay[i];
                            // X counts down from the length to 1, so with 10000 samples the first
                            // sample sits at x 10000 and the last at x 1.
                            PointNumbers[i] = vol.Line1Display.Length - i;
                            // A block is one second of samples, so spectrum bin i is i Hz.
                            Freq[i] = i;
                        }

                        DrawLineByData(VolArray, PointNumbers);

                        DrawLineByData2(FFTArray, Freq);
                    }
                }
            }
            catch (Exception ex)
            {
                LogStorage.Logs.Add(LogLevel.Error, ex.Message + ex.StackTrace);
            }
        }

        //显示ZedGraph参数
        private void ShowZedLine()
        {
            try
            {
                GraphPane pane = zedGraphControl_Amp.GraphPane;

                curve1 = pane.AddCurve("", list1, Color.LimeGreen, SymbolType.Default);

                curve1.Line.Width = 2.0f;
                pane.IsPenWidthScaled = true;

                pane.Fill = new Fill(Color.FromArgb(0, 1, 65));
                zedGraphControl_Amp.MasterPane.Fill.IsVisible = false;
                zedGraphControl_Amp.GraphPane.Chart.Fill.IsVisible = false;

                pane.Title.Text = "实时信号";
                pane.Title.IsVisible = false;
                pane.YAxis.Title.Text = " 实时信号";
                pane.YAxis.Color = Color.White;
                pane.Y2Axis.Title.Text = "实时信号 ";

                pane.Chart.Fill = new Fill(Color.FromArgb(0, 1, 65), Color.FromArgb(0, 1, 65), 45.0f);

                pane.YAxis.IsVisible = true;
                pane.YAxis.CrossAuto = true;
                pane.YAxis.Scale.FontSpec.Size = 9;
                pane.XAxis.Scale.FontSpec.Size = 9;
                pane.Y2Axis.Scale.FontSpec.Size = 9;
                pane.YAxis.Scale.MajorStep = 0.005;
                pane.YAxis.Scale.Min = -0.005;
                pane.YAxis.Scale.Max = 0.005;
                pane.YAxis.Scale.MinorStepAuto = true;
                pane.Y2Axis.Scale.MinorStepAuto = true;
                pane.Y2Axis.Scale.MajorStep = 0.001;
                pane.Y2Axis.Scale.Min = -0.005;
                pane.Y2Axis.Scale.Max = 0.005;
                pane.Y2Axis.Scale.MinorStepAuto = true;
                pane.Y2Axis.IsVisible = false;
                pane.Y2Axis.Scale.MinorStep = 0.001;
                pane.YAxis.Scale.MinorStep = 0.005;

                pane.Y2Axis.MajorTic.IsOpposite = false;
                pane.YAxis.MajorTic.IsOpposite = false;


                // With X from 0 to 10000 and a major step of 1000, there are ten divisions, so the
                // 100 ms per division title holds when a block of 10000 points spans one second.
                pane.XAxis.Title.Text = " 100ms/格";
                pane.XAxis.Title.FontSpec.FontColor = System.Drawing.Color.White;
                pane.YAxis.Title.FontSpec.FontColor = System.Drawing.Color.White;
                pane.Y2Axis.Title.FontSpec.FontColor = System.Drawing.Color.White;
                pane.XAxis.Scale.Min = 0;
                pane.XAxis.Scale.Max = 10000;
                pane.XAxis.Scale.MinorStep = 1000;
                pane.XAxis.Scale.MajorStep = 1000;
                pane.XAxis.Scale.IsVisible = true;
                pane.XAxis.Scale.FontSpec.Size = 12;
                pane.YAxis.Scale.FontSpec.Size = 12;
                pane.Y2Axis.Scale.FontSpec.Size = 12;
                pane.XAxis.MajorGrid.IsVisible = true;
                pane.XAxis.MajorGrid.Color = System.Drawing.Color.White;
                pane.YAxis.MajorGrid.IsVisible = true;
                pane.XAxis.MajorGrid.Color = Color.FromArgb(100, 120, 120);
                pane.YAxis.MajorGrid.Color = Color.FromArgb(120, 120, 120);
                pane.Chart.Border.Color = Color.White;
                pane.XAxis.Scale.FontSpec.FontColor = Color.White;
                pane.YAxis.Scale.FontSpec.FontColor = Color.White;
                pane.Y2Axis.Scale.FontSpec.FontColor = Color.White;
                pane.YAxis.MajorGrid.DashOff = 3;
                pane.Y2Axis.MajorGrid.DashOff = 3;

                zedGraphControl_Amp.AxisChange();
                zedGraphControl_Amp.IsShowPointValues = false;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Adds the spectrum chart's only curve, bound to list2_1, over 0 to 5000 on the X axis.
        /// Any exception is swallowed.
        /// </summary>
        private void ShowZedLine2()
        {
            try
            {
                GraphPane pane = zedGraphControl_Freq.GraphPane;

                curve2_1 = pane.AddCurve("", list2_1, Color.LimeGreen, SymbolType.Default);

                curve2_1.Line.Width = 2.0f;
                pane.IsPenWidthScaled = true;

                pane.Fill = new Fill(Color.FromArgb(0, 1, 65));
                zedGraphControl_Freq.MasterPane.Fill.IsVisible = false;
                zedGraphControl_Freq.GraphPane.Chart.Fill.IsVisible = false;

                pane.Title.Text = "频谱曲线";
                pane.Title.IsVisible = false;
                pane.YAxis.Title.Text = " 频谱曲线";
                pane.YAxis.Color = Color.White;
                pane.Y2Axis.Title.Text = " 频谱曲线";

                pane.Chart.Fill = new Fill(Color.FromArgb(0, 1, 65), Color.FromArgb(0, 1, 65), 45.0f);

                pane.YAxis.IsVisible = true;
                pane.YAxis.CrossAuto = true;
                pane.YAxis.Scale.FontSpec.Size = 9;
                pane.XAxis.Scale.FontSpec.Size = 9;
                pane.Y2Axis.Scale.FontSpec.Size = 9;
                pane.YAxis.Scale.MajorStep = 0.001;
                pane.YAxis.Scale.Min = -0.001;
                pane.YAxis.Scale.Max = 0.005;
                pane.YAxis.Scale.MinorStepAuto = true;
                pane.Y2Axis.Scale.MajorStep = 10;
                pane.Y2Axis.Scale.Min = -100;
                pane.Y2Axis.Scale.Max = 100;
                pane.Y2Axis.Scale.MinorStepAuto = true;
                // The Y2 settings above have no visible effect while this axis is hidden.
                pane.Y2Axis.IsVisible = false;
                pane.Y2Axis.Scale.MinorStep = 100;
                pane.YAxis.Scale.MinorStep = 10;

                pane.Y2Axis.MajorTic.IsOpposite = false;
                pane.YAxis.MajorTic.IsOpposite = false;


                pane.XAxis.Title.Text = "频率/Hz";
                pane.XAxis.Title.FontSpec.FontColor = System.Drawing.Color.White;
                pane.YAxis.Title.FontSpec.FontColor = System.Drawing.Color.White;
                pane.Y2Axis.Title.FontSpec.FontColor = System.Drawing.Color.White;
                pane.Y2Axis.MinorGrid.IsVisible = false;
                pane.XAxis.Scale.Min = 0;
                pane.XAxis.Scale.Max = 5000;
                pane.XAxis.Scale.MinorStep = 1000;
                pane.XAxis.Scale.MajorStep = 1000;
                pane.XAxis.Scale.IsVisible = true;
                pane.XAxis.Scale.FontSpec.Size = 12;
                pane.YAxis.Scale.FontSpec.Size = 12;
                pane.Y2Axis.Scale.FontSpec.Size = 12;
                pane.XAxis.MajorGrid.IsVisible = true;
                pane.XAxis.MajorGrid.Color = System.Drawing.Color.White;
                pane.YAxis.MajorGrid.IsVisible = true;
                pane.XAxis.MajorGrid.Color = Color.FromArgb(100, 120, 120);
                pane.YAxis.MajorGrid.Color = Color.FromArgb(120, 120, 120);
                pane.Chart.Border.Color = Color.White;
                pane.XAxis.Scale.FontSpec.FontColor = Color.White;
                pane.YAxis.Scale.FontSpec.FontColor = Color.White;
                pane.Y2Axis.Scale.FontSpec.FontColor = Color.White;
                pane.YAxis.MajorGrid.DashOff = 3;
                pane.Y2Axis.MajorGrid.DashOff = 3;

                zedGraphControl_Freq.AxisChange();
                zedGraphControl_Freq.IsShowPointValues = false;
            }
            catch
            {
            }
        }

        /// <summary>
        /// The checks only confirm that the chart has an editable first curve. The data goes into
        /// list1, which is that curve's point list because ShowZedLine passed it to AddCurve.
        /// </summary>
        private void DrawLineByData(double[] _vol, double[] pointNumber)
        {
            try
            {
                if (zedGraphControl_Amp.GraphPane.CurveList.Count <= 0)
                    return;

                // 取得第一条曲线
                LineItem curve = zedGraphControl_Amp.GraphPane.CurveList[0] as LineItem;// LineItem;

                if (curve == null) return;

                IPointListEdit list = curve.Points as IPointListEdit;

                if (list == null) return;

                //更新数据
                list1.Clear();
                // Pairs the two arrays by index into points; both arrays come from DrawLineFun
                // with the same length.
                list1.Add(pointNumber, _vol);

                AutoRangeYAxis1(_vol, zedGraphControl_Amp);

                zedGraphControl_Amp.AxisChange();
                // Invalidate only queues a repaint; the UI thread does it after this Invoke
                // returns.
                zedGraphControl_Amp.Invalidate();

            }
            catch (Exception ex)
            {
                LogStorage.Logs.Add(LogLevel.Error, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// This method has no catch of its own, so its exceptions reach the catch in DrawLineFun.
        /// </summary>
        private void DrawLineByData2(double[] _vol, double[] pointNumber)
        {
            if (zedGraphControl_Freq.GraphPane.CurveList.Count <= 0)
            { return; }

            // 取得第一条曲线
            LineItem curve = zedGraphControl_Freq.GraphPane.CurveList[0] as LineItem;// LineItem;

            if (curve == null) return;

            IPointListEdit list = curve.Points as IPointListEdit;

            if (list == null) return;

            //更新数据
            list2_1.Clear();
            list2_1.Add(pointNumber, _vol);

            AutoRangeYAxis2(_vol, zedGraphControl_Freq);

            zedGraphControl_Freq.AxisChange();
            zedGraphControl_Freq.Invalidate();
        }


        /// <summary>
        /// Fits the Y axis to exactly the data range, with no margin. For example, min -0.002 and
        /// max 0.003 give a major step of 0.0005 and a minor step of 0.0001; a flat zero curve
        /// becomes -1 to 1 with a step of 0.2.
        /// </summary>
        private void AutoYaxis(double max, double min, ZedGraphControl zed)
        {
            // A flat curve, such as an idle channel's zeros, has no range of its own. It gets one
            // unit either side, so the step is not zero and the axis and curve still draw.
            if (max == min)
            {
                max += 1;
                min -= 1;
            }
            // Ten major divisions across the data range.
            double step = (max - min) / 10;
            //纵坐标设置
            GraphPane pane = zed.GraphPane;
            pane.YAxis.Scale.Min = min;						//Y轴起编号始值O
            pane.YAxis.Scale.Max = max;

            pane.YAxis.Scale.MinorStep = step / 5;
            pane.YAxis.MinorTic.IsInside = true;							//Y轴小间隔线
            pane.YAxis.MajorGrid.DashOff = 1;								//Y轴大间隔线


            pane.YAxis.Scale.MajorStep = step;
            pane.YAxis.Scale.Mag = 0;
        }

        private void AutoRangeYAxis1(double[] YValues, ZedGraphControl zed)
        {
            // An empty array makes Max throw InvalidOperationException, which reaches the caller's
            // catch.
            double max = YValues.AsEnumerable<double>().Max();
            double min = YValues.AsEnumerable<double>().Min();


            AutoYaxis(max, min, zed);
        }

        private void AutoRangeYAxis2(double[] YValues, ZedGraphControl zed)
        {
            double max = YValues.AsEnumerable<double>().Max();
            double min = YValues.AsEnumerable<double>().Min();
            AutoYaxis(max, min, zed);
        }

        /// <summary>
        /// 获取给定数字附近的比较好处理的值
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        private int GetNearInt(double number)
        {
            int a = int.Parse(Math.Truncate(number * 1.2).ToString());
            int tmp = 0;
            for (int i = 0; i < 10; i++) //需要向上走多少步
            {
                if ((a + i) % 10 == 0)
                {
                    tmp = a + i;
                    break;
                }
            }

            return tmp;
        }


        //清空折线图数据
        private void ClearLine()
        {

            try
            {
                double setValue = 0;
                int colNum = list1.Count;

                if (colNum > 0)
                {
                    for (int i = 0; i < colNum; i++)
                    {
                        // Removing index 0 colNum times empties the list from the front.
                        list1.RemoveAt(0);
                    }
                }

                zedGraphControl_Amp.GraphPane.YAxis.Scale.Min = setValue;
                zedGraphControl_Amp.GraphPane.YAxis.Scale.MajorStep = 1;
                zedGraphControl_Amp.GraphPane.YAxis.Scale.Max = setValue + 10;

                zedGraphControl_Amp.GraphPane.Y2Axis.Scale.Min = setValue;
                zedGraphControl_Amp.GraphPane.Y2Axis.Scale.MajorStep = 1;
                zedGraphControl_Amp.GraphPane.Y2Axis.Scale.Max = setValue + 10;
            }
            catch
            {
            }
        }

        private void toolStripButton5_Click(object sender, EventArgs e)
        {
        }

        private void toolStripButton7_Click(object sender, EventArgs e)
        {
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reacts only to channel nodes. The parent card node's Tag holds the host name set by
        /// LoadDeviceConfig, and the channel number is the node's position among its siblings. For
        /// example, the third channel under a card with CardNO 1 logs card 2, channel 3.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (e.Node.Level == 2)
                {
                    string CardName = e.Node.Parent.Tag as string;
                    DAQCard[] cards = ListDAQCards.Where(card => card.HostName == CardName).ToArray();
                    if (cards.Count() > 0)
                    {
                        SelectCardID = cards[0].CardNO;
                        SelectCardChannel = e.Node.Index;
                        LogStorage.Logs.Add(LogLevel.Trace, string.Format("选中{0}#卡的{1}通道", SelectCardID + 1, SelectCardChannel + 1));
                    }
                    else
                    {
                        // SelectCardChannel keeps its old value here; only the card ID shows that
                        // the selection is not valid.
                        SelectCardID = -1;
                    }
                }
            }
            catch
            {
            }
        }

        private void toolStripButton4_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 获取最大振动值
        /// </summary>
        /// <returns></returns>
        private double GetMaxVolt()
        {
            double MaxValue = 0;
            for (int i = 0; i < list1.Count; i++)
            {
                if (MaxValue < list1[i].Y)
                {
                    MaxValue = list1[i].Y;
                }
            }
            return MaxValue;
        }

        /// <summary>
        /// 曲线不使用Y2轴
        /// </summary>
        private void SetY2Off()
        {
            // After load, curve1 refers to the last trend chart's curve, not the waveform curve.
            curve1.IsY2Axis = false;
        }

        /// <summary>
        /// Resizes the main controls in pixels with 20-pixel margins. For example, a form 1400 by
        /// 800 with a 25-pixel menu and an 83-pixel picture gives a group box of 1360 by 592, a tab
        /// control 1091 wide and 572 high, two charts of 1051 by 261, and a 10-pixel gap between
        /// them.
        /// </summary>
        private void MainForm_SizeChanged(object sender, EventArgs e)
        {
            groupBox1.Width = this.Width - (20 * 2);
            groupBox1.Height = this.Height - (20 * 5) - menu.Height - pictureBox1.Height;
            treeDevices.Height = groupBox1.Height - (20 * 1);
            tabControl1.Width = groupBox1.Width - treeDevices.Width - (20 * 1);
            zedGraphControl_Amp.Width = tabControl1.Width - (20 * 2);
            zedGraphControl_Freq.Width = tabControl1.Width - (20 * 2);
            tabControl1.Height = groupBox1.Height - (20 * 1);
            zedGraphControl_Amp.Height = (tabControl1.Height - (20 * 2) - 10) / 2;
            zedGraphControl_Freq.Location = new System.Drawing.Point(zedGraphControl_Freq.Location.X, zedGraphControl_Amp.Location.Y + zedGraphControl_Amp.Height + 10);
            zedGraphControl_Freq.Height = zedGraphControl_Amp.Height;
        }

        #region 设置图表控件右键菜单显示中文
        /// <summary>
        /// Wired in the designer to zedGraphControl_Amp. It renames ZedGraph's built-in context
        /// menu items, matched by their Name, and hides the set_default item.
        /// </summary>
        private void zedGraphControl1_ContextMenuBuilder(ZedGraphControl sender, ContextMenuStrip menuStrip, Point mousePt, ZedGraphControl.ContextMenuObjectState objState)
        {   
            //修改右键菜单显示为本土化语言
            foreach (ToolStripMenuItem item in menuStrip.Items)
            {
                switch (item.Name)
                {
                    case "copied_to_clip":
                        item.Text = "复制到剪贴板"; break;
                    case "copy":
                        item.Text = "复制"; break;
                    case "page_setup":
                        item.Text = "页面设置..."; break;
                    case "print":
                        item.Text = "打印..."; break;
                    case "save_as":
                        item.Text = "另存图表..."; break;
                    case "set_default":
                        item.Visible = false; break;
                    case "show_val":
                        item.Text = "显示节点数值"; break;
                    case "undo_all":
                        item.Text = "恢复默认大小"; break;
                    case "unzoom":
                        item.Text = "还原缩放"; break;
                    case "x_title_def":
                        item.Text = "X 轴"; break;
                    case "y_title_def":
                        item.Text = "Y 轴"; break;
                }  
            } 
             
             
        }
        #endregion
        #region 菜单项事件

        /// <summary>
        /// Shows the settings dialog modally; the using block disposes it, and its result changes
        /// nothing here.
        /// </summary>
        private void 系统设置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                using (FormSystemSetting setting = new FormSystemSetting())
                {
                    if (setting.ShowDialog() == DialogResult.OK)
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                LogStorage.Logs.Add(LogLevel.Error, ex.Message + " " + ex.StackTrace);
            }
        }


        /// <summary>
        /// Enables each card whose configuration entry, matched by HostName, is enabled, and never
        /// disables one. It then starts the draw thread if none is running and swaps the menu
        /// states. RescanAndConnect also calls it from a pool thread. A card with no matching entry
        /// makes collection[0] throw, and the catch skips the draw thread and the menu changes.
        /// </summary>
        private void 联机CToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                int DeviceCount = ListDAQCards.Count;
                if (DeviceCount > 0)
                {
                    int i = 0, cardCount = ListDAQCards.Count;
              
                    for (i = 0; i < DeviceCount; i++)
                    {
                        DAQCard card = ListDAQCards[i];
                        //回去卡的使能参数
             
                        var collection = configValue.cardInfos.AsEnumerable<ConfigValue.CardInfo>().Where(cardInfo => cardInfo.HostName == card.HostName).ToArray();
                        bool bEnable = collection[0].Enable;
                        int iFileCnt = collection[0].FileCnt;

                        if (bEnable)
                        {
                            if (!card.Enable)
                                card.Enable = bEnable;
                        }
                    }

                    // The IsAlive check keeps a repeated connect from starting a second draw loop.
                    if (threadDraw == null || !threadDraw.IsAlive)
                    {
                        threadDraw = new Thread(new ThreadStart(DrawChart));
                        threadDraw.Start();
                    }

                    联机CToolStripMenuItem.Enabled = false;
                    断开DToolStripMenuItem.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                LogStorage.Logs.Add(LogLevel.Error, ex.Message + " " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Stops the draw loop and disables every card in ListDAQCards, but keeps the list so that
        /// 联机 can enable the same cards again.
        /// </summary>
        private void disconnectAll()
        {
            bRunDraw = false;

            int i = 0, DeviceCount = ListDAQCards.Count;
            int[] Cellsizes = new int[] { 2, 3, 3, 4 };
            for (i = 0; i < DeviceCount; i++)
            {
                ListDAQCards[i].Enable = false;
            }
            联机CToolStripMenuItem.Enabled = true;
            断开DToolStripMenuItem.Enabled = false;
        }

        private void 断开DToolStripMenuItem_Click(object sender, EventArgs e)
        {
            disconnectAll();
        }

        private void 查看历史数据ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NewShow_FIFO_Line_Form newshow_FifoLine = new NewShow_FIFO_Line_Form();
            newshow_FifoLine.ShowDialog();
        }

        /// <summary>
        /// A No answer cancels the close. After a Yes, the relays are switched off and their
        /// connection closed, then the cards are disabled and the draw loop is told to stop.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (MessageBox.Show("您确定要退出程序吗？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {

            }
            else
            {
                e.Cancel = true;
                return;
            }

            RelayCard.RelayCtrlOffAll();
            RelayCard.Disconnect();
            Thread.Sleep(100);
            断开DToolStripMenuItem_Click(this, new EventArgs());
            // Mono's tray icon throws from its finalizer once its balloon has timed out.
            notifyIcon.Visible = false;
        }

        private void 重新记录测试数据ToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reconnects from the UI thread with a one-second pause between disconnecting and
        /// connecting; the UI does not respond during the pause.
        /// </summary>
        private void 重新记录测试数据ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            断开DToolStripMenuItem_Click(null, null);
            Thread.Sleep(1000);
            联机CToolStripMenuItem_Click(null, null);
        }
        #endregion

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControl1.SelectedIndex == 1)
            {
            }
        }

        #region InitLog

        /// <summary>
        /// Builds five log tabs over the same LogStorage.Logs, each filtered by a level; -1 is the
        /// level given to the tab labelled All.
        /// </summary>
        private void InitLog()
        {
            TabPage all = MakeLogTabPage(-1);
            all.Text = "All";
            tabLog.Controls.Add(all);

            TabPage e = MakeLogTabPage((int)LogLevel.Error);
            e.Text = "Error";
            tabLog.Controls.Add(e);

            TabPage w = MakeLogTabPage((int)LogLevel.Warning);
            w.Text = "Warning";
            tabLog.Controls.Add(w);

            TabPage n = MakeLogTabPage((int)LogLevel.Network);
            n.Text = "Network";
            tabLog.Controls.Add(n);

            TabPage report = MakeLogTabPage((int)LogLevel.MOTOR_Error);
            report.Text = "故障报告";
            tabLog.Controls.Add(report);

            tabLog.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Each tab gets its own LogView over the shared store. The view must already have at least
        /// two columns when it is built, or the Columns lookups throw.
        /// </summary>
        private TabPage MakeLogTabPage(int level)
        {
            LogView view = new LogView();
            view.Interval = 100;
            view.Dock = DockStyle.Fill;
            view.Logs = LogStorage.Logs;
            view.Level = level;
            view.AutoScroll = false;
            view.BringToFront();
            view.Columns[0].Resizable = DataGridViewTriState.False;
            view.Columns[1].Resizable = DataGridViewTriState.False;
            view.Columns[1].SortMode = DataGridViewColumnSortMode.Automatic;

            TabPage page = new TabPage();
            page.Dock = DockStyle.Fill;
            page.Controls.Add(view);
            return page;
        }

        #endregion

        private void 关于ToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reads one wave file, takes its points into a two-dimensional array, and writes them
        /// through a second WaveFile to another fixed path. Nothing in it awaits, so it runs wholly
        /// on the UI thread, and errors go to the log.
        /// </summary>
        private async void testActionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
  

                string wavFileName = @"C:\Users\Administrator\Music\100Hz.wav";

                string wavFileName2 = @"C:\Users\Administrator\Music\100Hz2.wav";

                WaveFile wavfile = new WaveFile(1000, 32000);

                wavfile.readWav(wavFileName);
                double[,] data;
                
                wavfile.GetWavePoints(out data);

                WaveFile wavefile2 = new WaveFile(44, 32000);

                wavefile2.SetWavePoints(data);

                wavefile2.writeWav(wavFileName2);
    
            }
            catch (Exception ex) 
            {
                LogStorage.Logs.Add(LogLevel.Error,ex.Message+ex.StackTrace);
            }
        }
    }
}
