/*
 * Lists the capture files under FIFO_Data in a three-level tree (top folder, sub-folder, file),
 * plots samples from the selected file on the ZedGraph chart, and exports a time range or a batch
 * of files to CSV. Selecting a file parses its name into the start and end pickers, and both
 * ShowLine and ExportDataToExcel read those pickers to decide where to start and how many samples
 * to take. ShowLine runs on its own thread and hands every plotted point to DrawLineByData, which
 * marshals it to the UI thread and edits list1, the point list behind the chart's first curve. The
 * stopReadFile flag is shared by the plot, export and tree handlers: setting it makes a running
 * plot close its reader and return at its next check. ShowZedLine must run before any plot,
 * because DrawLineByData draws nothing while the pane has no curves.
 */
using CommonLib.DAQ;
using CommonLib.IO.File;
using CommonLib.LOG;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZedGraph;

namespace DataCollectionSystem
{
    public partial class NewShow_FIFO_Line_Form : Form
    {
        /// <summary>
        /// list1 holds curve1's points. Curve1 is the first curve ShowZedLine adds, so
        /// DrawLineByData reaches it as CurveList[0]. In this class, list2 and list3 are only
        /// emptied by ClearLine and read by GetMaxCurrent and GetMaxPower.
        /// </summary>
        PointPairList list1 = new PointPairList();
        PointPairList list2 = new PointPairList();
        PointPairList list3 = new PointPairList();
        /// <summary>
        /// Curve handles kept from ShowZedLine; SetY2Off uses them to move all three curves onto
        /// the left Y axis.
        /// </summary>
        LineItem curve1;
        LineItem curve2;
        LineItem curve3;
        /// <summary>
        /// X value given to the next point in DrawLineByData. ClearLine sets it to 0, and
        /// DrawLineByData sets it to maxPoint once the list holds more than one point.
        /// </summary>
        double x = 2000;
        /// <summary>
        /// Number of X units on the chart, and the point count at which DrawLineByData starts
        /// dropping its oldest point. button1_Click sets it to kf * 200 before each plot, where kf
        /// is the selected time per grid.
        /// </summary>
        int maxPoint = 1000;
        /// <summary>
        /// ShowLine reads through this reader, and treeView1_AfterSelect closes it. fifoRead2 is
        /// used only by ExportDataToExcel, so an export never shares a stream with a plot.
        /// </summary>
        FIFO_IO_FILE fifoRead = new FIFO_IO_FILE();
        FIFO_IO_FILE fifoRead2 = new FIFO_IO_FILE();
        private static TreeNode selectNode;
        private int countPoint = 0;
        int addX = 0;
        /// <summary>
        /// Full path of the capture file most recently opened by button2_Click, ShowLine or
        /// ExportDataToExcel. It is static, so every instance of the form shares it.
        /// </summary>
        private static string currentFile = string.Empty;
        /// <summary>
        /// Text of the tree node last selected. ExportDataToExcel parses it to get the file's start
        /// time, so it must name the same file that the selected node opens.
        /// </summary>
        private static string currentFileName = String.Empty;
        /// <summary>
        /// Row counter for button2_Click. It is static, so it keeps counting across clicks and
        /// across form instances.
        /// </summary>
        private static int _pageId = 1;
        /// <summary>
        /// Reset by ExportOneFile. ShowLine and ExportDataToExcel each declare a local with the
        /// same name that hides this field.
        /// </summary>
        private static int recordCount = 0;
        /// <summary>
        /// Set to 1 at the start of each ShowLine and ExportDataToExcel run; ExportDataToExcel
        /// increments it once for every sample it reads.
        /// </summary>
        private static int fileCount = 1;
        /// <summary>
        /// 用于暂停或继续读文件
        /// </summary>
        private bool stopReadFile = false;
        /// <summary>
        /// 查看波形的读文件线程
        /// </summary>
        private Thread showLineThread;
        /// <summary>
        /// Opens the window maximized. NewShow_FIFO_Line_Form_SizeChanged fits the tree, chart and
        /// export box to every new size.
        /// </summary>
        public NewShow_FIFO_Line_Form()
        {
            InitializeComponent();
            this.WindowState = FormWindowState.Maximized;
        }
        /// <summary>
        /// 窗体加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NewShow_FIFO_Line_Form_Load(object sender, EventArgs e)
        {
            // The curves must exist before any plotting starts. Index 6 of comboBox3's designer
            // list is "1000", so the first plot uses 1000 ms per grid, which button1_Click parses
            // from the box's text.
            ShowZedLine();
            LoadTreeFile();
            comboBox3.SelectedIndex = 6;
        }
        /// <summary>
        /// 注入树节点
        /// </summary>
        private void LoadTreeFile()
        {
            try
            {
                // The tree mirrors FIFO_Data\<folder>\<sub-folder>\<name>.cap. ShowLine,
                // ExportDataToExcel, button2_Click and BtnBatchExport_Click rebuild a file's path
                // from a node and its two ancestors, so file nodes must stay at depth 2.
                string path = Environment.CurrentDirectory + @"\FIFO_Data\";
                DirectoryInfo directoryInfoFatherPath = new DirectoryInfo(path);//文件夹路径封装成DireoctryInfo对象
                // If FIFO_Data does not exist, GetDirectories throws; the catch shows the message
                // and the tree stays empty.
                DirectoryInfo[] directoryInfosFatherPath = directoryInfoFatherPath.GetDirectories();
                // Mono lists folders and files in directory order, not by name as on Windows.
                Array.Sort(directoryInfosFatherPath, (a, b) => string.CompareOrdinal(a.Name, b.Name));
                foreach (var x in directoryInfosFatherPath)
                {
                    TreeNode treeFatherRoot = new TreeNode();
                    treeFatherRoot.Text = x.Name;
                    path = Environment.CurrentDirectory + @"\FIFO_Data\" + x.Name + @"\";
                    directoryInfoFatherPath = new DirectoryInfo(path);//文件夹路径封装成DireoctryInfo对象
                    DirectoryInfo[] directoryInfosSonPath = directoryInfoFatherPath.GetDirectories();
                    Array.Sort(directoryInfosSonPath, (a, b) => string.CompareOrdinal(a.Name, b.Name));
                    foreach (var sonPath in directoryInfosSonPath)
                    {
                        TreeNode treeSonRoot = new TreeNode(); treeSonRoot.Text = sonPath.Name;
                        treeFatherRoot.Nodes.Add(treeSonRoot);
                        path = Environment.CurrentDirectory + @"\FIFO_Data\" + x.Name + @"\" + sonPath.Name + @"\";
                        directoryInfoFatherPath = new DirectoryInfo(path);//文件夹路径封装成DireoctryInfo对象
                        FileInfo[] fileInfos = directoryInfoFatherPath.GetFiles();
                        Array.Sort(fileInfos, (a, b) => string.CompareOrdinal(a.Name, b.Name));
                        foreach (var f in fileInfos)
                        {
                            // Only names whose second dot-separated part is exactly "cap" are
                            // listed. For example, "a.cap" becomes node "a", while "a.b.cap" is
                            // skipped because s[1] is "b". Readers add ".cap" back onto the node
                            // text to rebuild the file name.
                            string[] s = f.Name.Split('.');
                            if (s.Length > 1 && s[1] == "cap")
                            {
                                if (s.Length != 0)
                                {
                                    TreeNode sonNode = new TreeNode();
                                    sonNode.Text = s[0];
                                    treeSonRoot.Nodes.Add(sonNode);
                                }
                            }
                        }
                    }
                    // The folder node is added only after its children are filled. A folder with
                    // no sub-folders still appears, as a leaf.
                    treeView1.Nodes.Add(treeFatherRoot);
                }
            }
            catch (Exception ex)
            {
                // Any IO error stops the whole scan, but folders already added stay in the tree.
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// 显示波形
        /// </summary>
        private void ShowSearchData()
        {
            // Reads blocks until the reader returns null or an empty block. Each block is read as
            // 4-byte records holding two 16-bit values, and the first value of every 20th record
            // is drawn. Because it sets Enabled on controls directly, it must run on the UI
            // thread.
            try
            {
                treeView1.Enabled = false;
                button1.Enabled = false;

                while (true)
                {
                    byte[] data = fifoRead.Read_FIFO_Data();
                    if (data == null)
                    {
                        treeView1.Enabled = true;
                        button1.Enabled = true;
                        fifoRead.CloseFile();
                        return;
                    }
                    if (data.Length == 0)
                    {
                        button1.Enabled = true;
                        treeView1.Enabled = true;
                        fifoRead.CloseFile();

                        return;
                    }

                    // i counts 4-byte records. A 400-byte block has 100 records, so the points
                    // drawn come from records 0, 20, 40, 60 and 80. Bytes left over past the last
                    // whole record are ignored.
                    for (int i = 0; i < data.Length / 4; i += 20)
                    {
                        byte[] vol = new byte[2];
                        vol[0] = data[i * 4];
                        vol[1] = data[i * 4 + 1];

                        byte[] curr = new byte[2];
                        curr[0] = data[(i * 4) + 2];
                        curr[1] = data[(i * 4) + 3];

                        // BitConverter uses the machine's byte order.
                        short v = BitConverter.ToInt16(vol, 0);
                        short c = BitConverter.ToInt16(curr, 0);
                        // v / 1000 divides a short by an int, so the fraction is dropped before
                        // the value becomes a double: 2500 gives 2, and 999 gives 0.
                        DrawLineByData(v / 1000, c, 0);
                    }
                }            
            }
            catch
            {
                MessageBox.Show("加载文件出错");
            }
        }
        /// <summary>
        /// Only _vol becomes a point; the other two arguments are passed on to LineAutoFromSystem.
        /// While list1 has one to maxPoint - 1 points, each call slides every point 100 X units
        /// left, so the newest point sits at maxPoint - 100.
        /// </summary>
        private void DrawLineByData(double _vol, double _curr, double _pwr)
        {
            // A reading thread hands its point to the UI thread: under Mono a chart changed from
            // another thread breaks the window's paint state and ends the reading thread.
            if (InvokeRequired)
            {
                Invoke(new Action(() => DrawLineByData(_vol, _curr, _pwr)));
                return;
            }
            //获取第一个曲线
            if (this.zedGraphControl1.GraphPane.CurveList.Count <= 0)
                return;
            // Edits made below to list1 change what this curve draws, because ShowZedLine created
            // the curve with list1 as its points.
            LineItem curve = this.zedGraphControl1.GraphPane.CurveList[0] as LineItem;
            //不存在则直接返回
            if (curve == null)
                return;
            IPointListEdit iPointListEdit = curve.Points as IPointListEdit;
            if ((iPointListEdit == null))
                return;
            // When list1 holds one point, that point is moved to maxPoint - 1 before the second
            // point is added at maxPoint. With maxPoint 200000, the two points end at 199899 and
            // 199900 after the shift below.
            if (list1.Count == 1)
            {
                list1[0].X = maxPoint - 1;
                x = maxPoint;
            }
            list1.Add(x, _vol, "V");
            // Once list1 reaches maxPoint points, the oldest is dropped and the rest are
            // renumbered 0 to maxPoint - 2, one X unit apart.
            if (list1.Count >= maxPoint)
            {
                list1.RemoveAt(0);
                for (int i = 0; i < maxPoint - 1; i++)
                {
                    list1[i].X = i;
                    list1[i].Y = list1[i].Y;
                }
                x = maxPoint;
            }
            else
            {
                // A single point, right after ClearLine, is left where it is. With two or more
                // points, every X moves down by 100.
                if (list1.Count > 1)
                {
                    for (int i = 0; i < list1.Count; i++)
                    {
                        list1[i].X = list1[i].X-100;

                    }
                    x = maxPoint;
                }
            }

            // Runs after the point is added, so the Y axis is checked against the newest value.
            LineAutoFromSystem(_vol, _curr,_pwr);

            // AxisChange recalculates the scale layout, and Invalidate schedules a repaint so the
            // new point appears.
            zedGraphControl1.AxisChange();
            this.zedGraphControl1.Invalidate();
        }
        /// <summary>
        /// 曲线坐标系自动调节
        /// </summary>
        private void LineAutoFromSystem(double t_volt, double t_current, double t_power)
        {
            // Only t_volt affects the result here. The Y range only ever grows in this method, and
            // after the first growth its minimum is 0.
            try
            {
                double t_voltInst = 0;
                double t_currentInst = 0;

                string dateRange = "10000/10000/100000";
                string[] sArray = dateRange.Split('/');
                // Each Substring drops the last character of its part: "10000" becomes 1000 and
                // "100000" becomes 10000. So voltMax is 1000, t_voltInst is 10000 and
                // t_currentInst is 1000.
                double voltMax = Convert.ToDouble(sArray[1].Substring(0, (sArray[1].Length - 1)));
                t_voltInst = Convert.ToDouble(sArray[2].Substring(0, (sArray[2].Length - 1)));
                t_currentInst = Convert.ToDouble(sArray[0].Substring(0, (sArray[0].Length - 1)));

                zedGraphControl1.GraphPane.YAxis.Title.Text = " 采样物理值";
                #region 纵轴自动调节大小

                // Growth starts once a value passes 90% of the current Y maximum. From
                // ShowZedLine's starting maximum of 10, a value of 12 passes because 9 < 12.
                if ((zedGraphControl1.GraphPane.YAxis.Scale.Max * 0.9) < t_volt)
                {
                    // With t_currentInst at 1000, this branch applies while t_volt * 1.1 < 1000.
                    // For t_volt 12, Max becomes GetNearInt(14.4) = 20 and MajorStep becomes 20 /
                    // 10 = 2, using integer division.
                    if (t_currentInst > t_volt * 1.1)
                    {
                        zedGraphControl1.GraphPane.YAxis.Scale.Min = 0;
                        zedGraphControl1.GraphPane.YAxis.Scale.Max = GetNearInt(t_volt * 1.2);
                        zedGraphControl1.GraphPane.YAxis.Scale.MajorStep = GetNearInt(t_volt * 1.2) / 10;
                    }
                    else
                    {
                        // For values of about 909.1 and above, the axis is fixed at 0 to 1010 with
                        // a step of 101.
                        zedGraphControl1.GraphPane.YAxis.Scale.Min = 0;
                        zedGraphControl1.GraphPane.YAxis.Scale.Max = t_currentInst + 10;
                        zedGraphControl1.GraphPane.YAxis.Scale.MajorStep = (t_currentInst + 10) / 10;
                    }

                    zedGraphControl1.GraphPane.YAxis.Title.Text = " 采样物理值";
                }
            }
            #endregion
            catch
            { }
        }
        /// <summary>
        /// 取不小于该值1.2倍整数部分的最近整十数
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        private int GetNearInt(double number)
        {
            //获取数值的整数部分，忽略小数部分
            int num = int.Parse(Math.Truncate(number * 1.2).ToString());
            // Walks upward from num to the first multiple of 10. One of ten consecutive integers
            // is always a multiple of 10, so the loop always sets result. For example, 14.4 * 1.2
            // = 17.28 truncates to 17 and returns 20, while 25 * 1.2 = 30 returns 30.
            int result = 0;
            for (int i = 0; i < 10; i++)
            {
                if ((num + i) % 10 == 0)
                {
                    result = num + i;
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// 鼠标右键菜单更改为中文
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="menuStrip"></param>
        /// <param name="mousePt"></param>
        private void zedGraphControl1_ContextMenuBuilder(ZedGraphControl sender, ContextMenuStrip menuStrip, Point mousePt)
        {
            // Items are matched by Name; an item whose name is not listed below keeps its existing
            // text.
            foreach (ToolStripMenuItem item in menuStrip.Items)
            {
                switch (item.Name)
                {
                    case "copied_to_clip":
                        item.Text = "复制到剪贴板";
                        break;
                    case "copy":
                        item.Text = "复制";
                        break;
                    case "page_setup":
                        item.Text = "页面设置...";
                        break;
                    case "print":
                        item.Text = "打印...";
                        break;
                    case "save_as":
                        item.Text = "另存图表...";
                        break;
                    case "set_default":
                        item.Text = "恢复默认大小";
                        break;
                    case "show_val":
                        item.Text = "显示节点数值";
                        break;
                    case "title_def":
                        item.Text = "标题";
                        break;
                    case "undo_all":
                        item.Text = "还原缩放/移动";
                        break;
                    case "unpan":
                        item.Text = "还原移动";
                        break;
                    case "unzoom":
                        item.Text = "还原缩放";
                        break;
                    case "x_title_def":
                        item.Text = "X 轴";
                        break;
                    case "y_title_def":
                        item.Text = "Y 轴";
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// 显示默认波形
        /// </summary>
        private void ShowZedLine()
        {
            // The curves are added in a fixed order: list1 first, then list2 on the Y2 axis, then
            // list3 hidden. DrawLineByData depends on list1's curve being at index 0. The Y axis
            // starts at -10 to 10, Y2 at 0 to 10 and X at 0 to 10; button1_Click replaces the X
            // range before each plot.
            try
            {
                //创建面板
                GraphPane myPane = zedGraphControl1.GraphPane;
                //生成曲线
                curve1 = myPane.AddCurve("", list1, Color.LimeGreen, SymbolType.Default);
                curve1.Line.Width = 1.8F;
                //绘图区的线宽自动调节
                myPane.IsPenWidthScaled = true;
                // curve2 is the only curve ShowZedLine places on the right-hand Y2 axis.
                curve2 = myPane.AddCurve("", list2, Color.Blue, SymbolType.Default);
                curve2.IsY2Axis = true;
                curve3 = myPane.AddCurve("", list3, Color.Tomato, SymbolType.Default);
                curve3.Line.Width = 1.8F;
                curve2.Line.Width = 1.8F;
                //设置面板背景为白色
                myPane.Fill = new Fill(Color.White);
                //隐藏主面板填充
                zedGraphControl1.MasterPane.Fill.IsVisible = false;
                //隐藏绘图区填充
                zedGraphControl1.GraphPane.Chart.Fill.IsVisible = false;
                myPane.Title.Text = "历史音频";
                myPane.Title.IsVisible = false;
                myPane.YAxis.Title.Text = " 音频物理值";
                myPane.Chart.Fill = new Fill(Color.White, Color.White, 45.0F);
                myPane.YAxis.IsVisible = true;
                myPane.YAxis.CrossAuto = true;
                myPane.YAxis.Scale.FontSpec.Size = 9f;
                myPane.Y2Axis.Scale.FontSpec.Size = 9f;
                myPane.YAxis.Scale.MajorStep = 1;
                myPane.YAxis.Scale.Min = -10;
                myPane.YAxis.Scale.Max = 10;
                myPane.YAxis.Scale.MinorStepAuto = true;
                myPane.Y2Axis.Scale.MajorStep = 1;
                myPane.Y2Axis.Scale.Min = 0;
                myPane.Y2Axis.Scale.Max = 10;
                myPane.Y2Axis.Scale.MinorStepAuto = true;
                myPane.Y2Axis.IsVisible = true;
                myPane.Y2Axis.Scale.MinorStep = 1;
                myPane.YAxis.Scale.MinorStep = 1;
                //刻度线不显示在对侧
                myPane.Y2Axis.MajorTic.IsOpposite = false;
                myPane.YAxis.MajorTic.IsOpposite = false;
                //坐标轴单位刻度
                myPane.XAxis.Title.Text = "1S/格";
                myPane.Y2Axis.MinorGrid.IsVisible = true;

                //设置X轴最大最小值
                myPane.XAxis.Scale.Min = 0;
                myPane.XAxis.Scale.Max = 10;
                myPane.XAxis.Scale.MinorStep = 1;
                myPane.XAxis.MinorTic.IsInside = true;
                //虚线显示
                myPane.XAxis.MajorGrid.DashOff = 3F;
                myPane.XAxis.Scale.MajorStep = 1;
                myPane.XAxis.Scale.IsVisible = false;        //X轴数据隐藏
                myPane.XAxis.MajorGrid.IsVisible = true;        //X轴刻度线显示与否
                myPane.XAxis.MajorGrid.Color = Color.Black;     //X轴刻度颜色设置

                myPane.YAxis.MajorGrid.IsVisible = true;
                myPane.YAxis.MajorGrid.Color = Color.Black;
                myPane.YAxis.MajorGrid.DashOff = 3F;//大刻度线为虚线
                myPane.Y2Axis.MajorGrid.DashOff = 3F;//大刻度线为虚线
                double xx = new XDate(DateTime.Now);
                // Recalculates the layout once the starting scales are set, so the empty chart
                // shows them before any data arrives.
                zedGraphControl1.AxisChange();
                curve3.IsVisible = false;
                // Overrides the designer's false, so the chart shows a point's value when the
                // mouse hovers over it.
                zedGraphControl1.IsShowPointValues = true;
               
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 选择树节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Expects node text like FIFOY-M-D-hhmmss. The first three dash-separated parts give
            // the date and the first six characters of the fourth give the time; for example,
            // "103045" gives 10:30:45. The end is set one second later. Selecting a folder node,
            // or text that does not match, throws after the chart has been cleared, and the empty
            // catch hides it.
            try
            {
                selectNode = e.Node;
                // A running plot stops at its next sample, the shared reader is closed and the
                // chart cleared before a new file is chosen, so a plot from the last file is not
                // mixed in.
                stopReadFile = true;
                fifoRead.CloseFile();
                ClearLine();
                currentFileName = e.Node.Text;

                // Node text carries no extension, so fifo[0] is the whole name.
                string[] fifo = currentFileName.Split('.');
                string fileTime = fifo[0].Replace("FIFO", "");
                string dateTime = fileTime.Split('-')[0] + "-" + fileTime.Split('-')[1] + "-" + fileTime.Split('-')[2];
                dateTimePickerStart.Value = DateTime.Parse(dateTime);
                dateTimePickerEnd.Value = DateTime.Parse(dateTime);
                numericUpDownHourStart.Value = Decimal.Parse(fileTime.Split('-')[3].Substring(0, 2));
                numericUpDownMinutsStart.Value = Decimal.Parse(fileTime.Split('-')[3].Substring(2, 2));
                numericUpDownSecondStart.Value = Decimal.Parse(fileTime.Split('-')[3].Substring(4, 2));

                numericUpDownHour.Value = numericUpDownHourStart.Value;
                numericUpDownMinutsEnd.Value = numericUpDownMinutsStart.Value;
                // At second 59 the new value would be 60, above the control's maximum of 59. That
                // throws, the catch swallows it, and the end keeps the copied hour and minute with
                // its previous second.
                numericUpDownSecondEnd.Value = numericUpDownSecondStart.Value + 1;
            }
            catch
            {
            }
        }
        /// <summary>
        /// 清空曲线
        /// </summary>
        private void ClearLine()
        {
            // Points are removed from the lists in place rather than replaced, because the curves
            // keep references to these same list objects.
            if (list1.Count > 0)
            {
                while (list1.Count > 0)
                {
                    list1.RemoveAt(0);
                }
            }
            if (list2.Count > 0)
            {
                while (list2.Count > 0)
                {
                    list2.RemoveAt(0);
                }
            }
            if (list3.Count > 0)
            {
                while (list3.Count > 0)
                {
                    list3.RemoveAt(0);
                }
            }
            // With list1 empty and x at 0, DrawLineByData's next point lands at 0 and the
            // scrolling starts over.
            x = 0;
            this.zedGraphControl1.Invalidate();
        }
        /// <summary>
        /// 复选
        /// </summary>
        /// <param name="ck"></param>
        private void CheckChangeState(CheckBox ck)
        {

        }
        /// <summary>
        /// 获取电压最大值
        /// </summary>
        /// <returns></returns>
        private double GetMaxVolt()
        {
            // Starts from 0, so an empty list, or one with only negative Y values, returns 0.
            double maxNumber = 0;
            for (int i = 0; i < list1.Count; i++)
            {
                if (maxNumber < list1[i].Y)
                {
                    maxNumber = list1[i].Y;
                }
            }
            return maxNumber;
        }
        /// <summary>
        /// 获得电流的最大值
        /// </summary>
        /// <returns></returns>
        private double GetMaxCurrent()
        {
            // Same as GetMaxVolt, but over list2; it returns 0 when list2 has no positive values.
            double maxNumber = 0;
            for (int i = 0; i < list2.Count; i++)
            {
                if (maxNumber < list2[i].Y)
                {
                    maxNumber = list2[i].Y;
                }
            }
            return maxNumber;
        }
        /// <summary>
        /// 获取功率的最大值
        /// </summary>
        /// <returns></returns>
        private double GetMaxPower()
        {
            // Same scan over list3, the points of the hidden curve3.
            double maxNumber = 0;
            for (int i = 0; i < list3.Count; i++)
            {
                if (maxNumber < list3[i].Y)
                {
                    maxNumber = list3[i].Y;
                }
            }
            return maxNumber;
        }
        /// <summary>
        /// 设置Y2轴从未执行
        /// </summary>
        private void SetY2Off()
        {
            // Puts every curve on the left Y axis; curve2 is the only one ShowZedLine set on Y2.
            curve1.IsY2Axis = false;
            curve2.IsY2Axis = false;
            curve3.IsY2Axis = false;
        }



        /// <summary>
        /// Uses the outer form size. For a 1200 x 900 form, the tree becomes 860 tall, the export
        /// box top moves to 900 - 38 - 40 = 822, and the chart becomes 1200 - 186 - 40 = 974 wide
        /// and 900 - 38 - 150 = 712 tall. The extra 100 covers the time-range box above the chart.
        /// </summary>
        private void NewShow_FIFO_Line_Form_SizeChanged(object sender, EventArgs e)
        {
            treeView1.Height = this.Height - 40;
            groupBox3.Location = new Point(groupBox3.Location.X, this.Height - groupBox3.Height - 40);
            zedGraphControl1.Width = this.Width - treeView1.Width - 40;
            zedGraphControl1.Height = this.Height - groupBox3.Height - 50 - 100;
        }
        /// <summary>
        /// 读首个文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button2_Click(object sender, EventArgs e)
        {
            // Rows are built but never added to a list view.
            string file = Environment.CurrentDirectory + @"\FIFO_Data\" + treeView1.SelectedNode.Parent.Parent.Text + "\\" + treeView1.SelectedNode.Parent.Text + "\\" + treeView1.SelectedNode.Text + ".cap";
            // Requires a file node: with no selection, or with a folder selected, Parent is null
            // and the path expression throws. No catch handles that here.
            currentFile = file;
            fifoRead.CloseFile();
            if (fifoRead.Init_Read_Stream(file))
            {
                // Reads only the first block of the file, as 4-byte records holding two 16-bit
                // values, the same layout ShowSearchData uses.
                byte[] data = fifoRead.Read_FIFO_Data();
                if (data == null)
                {
                    fifoRead.CloseFile();
                }
                else if (data.Length == 0)
                {
                    fifoRead.CloseFile();
                }
                else
                {
                    for (int i = 0; i < data.Length / 4; i++)
                    {
                        byte[] vol = new byte[2];
                        vol[0] = data[i * 4];
                        vol[1] = data[i * 4 + 1];

                        byte[] curr = new byte[2];
                        curr[0] = data[(i * 4) + 2];
                        curr[1] = data[(i * 4) + 3];

                        short v = BitConverter.ToInt16(vol, 0);
                        short c = BitConverter.ToInt16(curr, 0);

                        ListViewItem listViewItem = new ListViewItem();
                        listViewItem.SubItems[0].Text = _pageId.ToString();
                        listViewItem.SubItems.Add(DateTime.Now.ToLongTimeString());
                        listViewItem.SubItems.Add(v.ToString());
                        listViewItem.SubItems.Add(c.ToString());
                        _pageId++;
                    }
                }
            }
        }
        /// <summary>
        /// 导出按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnExport_Click(object sender, EventArgs e)
        {
            stopReadFile = true;
            // The export runs on its own thread, so the form stays responsive while the file is
            // read. Setting stopReadFile first makes a running ShowLine loop close its reader and
            // return. ExportDataToExcel sets the flag back to false when it reaches the end of the
            // range or fails, and the next plot clears it as well.
            Thread th = new Thread(new ThreadStart(ExportDataToExcel));
            // A new Thread is a foreground thread by default, so the process stays alive until the
            // export finishes.
            th.Start();
        }

        /// <summary>
        /// 导出一个文件到.csv
        /// </summary>
        /// <param name="fullFileName"></param>
        /// <param name="lastrow">可选导出的标题头</param>
        public static void ExportOneFile(string fullFileName, ref int lastrow)
        {
            // Each call makes its own reader, so batch exports never touch the form's fifoRead or
            // fifoRead2. The method is static and does not use the form's controls.
            FIFO_IO_FILE fifoRead = new FIFO_IO_FILE();

            List<double> samples = new List<double>(1000);

            try
            {
                recordCount = 0;
                fifoRead.CloseFile();

                string dateTimeFile = Path.GetFileNameWithoutExtension(fullFileName);

                string[] s = dateTimeFile.Split('-');
                string groupName = s[s.Length - 1];
                if (fifoRead.Init_Read_Stream(fullFileName))
                {
                    int PointPerSecond = VK70xNMC.SAMPLING_RATE;
                    while (true)
                    {
                        byte[] data = fifoRead.Read_FIFO_Data();

                        if (data == null)
                        {
                            fifoRead.CloseFile();
                            break;
                        }
                        if (data.Length == 0)
                        {
                            fifoRead.CloseFile();
                            break;
                        }

                        // Each 8-byte record is one double in the machine's byte order. An
                        // 804-byte block gives 100 samples; the last 4 bytes are dropped.
                        for (int i = 0; i < data.Length / 8; i++)
                        {
                            byte[] vol = new byte[8];
                            vol[0] = data[i * 8];
                            vol[1] = data[i * 8 + 1];
                            vol[2] = data[i * 8 + 2];
                            vol[3] = data[i * 8 + 3];
                            vol[4] = data[i * 8 + 4];
                            vol[5] = data[i * 8 + 5];
                            vol[6] = data[i * 8 + 6];
                            vol[7] = data[i * 8 + 7];
                            double v = BitConverter.ToDouble(vol, 0);
                            samples.Add(v);
                        }
                    }
                }
                else
                {
                    // If the file cannot be opened, samples stays empty; the finally still calls
                    // WriteCSV with an empty array.
                    MessageBox.Show("打开文件失败,文件正在被使用!");
                }
            }
            catch (Exception ex)
            {
                fifoRead.CloseFile();
                LogStorage.Logs.Add(LogLevel.Error, " " + ex.Message + " \n" + ex.StackTrace + " ");
            }
            finally
            {
                // Runs after both success and failure, so any samples read before an error are
                // still written. lastrow is passed by reference, and BatchExportDataToExcel passes
                // the same variable for every file, so any value WriteCSV leaves in it carries
                // over to the next file.
                ExcelHelper.WriteCSV(samples.ToArray(), fullFileName, ref lastrow);
            }
        }

        /// <summary>
        /// 批量到处FIFO文件
        /// </summary>
        public static void BatchExportDataToExcel(object fileList)
        {
            // With a null argument, or one that is not a List<FileInfo>, the as-cast gives null
            // and Count throws. Files are exported one after another, in list order.
            List<FileInfo> fileinfos = fileList as List<FileInfo>;
            if (fileinfos.Count > 0)
            {
                int lastRow = 0;
                foreach (FileInfo file in fileinfos)
                {
                    ExportOneFile(file.FullName, ref lastRow);
                }
            }
        }
        /// <summary>
        /// 导出文件
        /// </summary>
        private void ExportDataToExcel()
        {
            double[] ay = null;
            double[] yy = null;
            // Each export counts its own samples, so a plot started meanwhile cannot reset them.
            int recordCount = 0;
            try
            {
                Thread.Sleep(10);
                fileCount = 1;

                // The pickers belong to the UI thread, so this worker reads them through Invoke.
                string dateTimeBegin = (string)Invoke(new Func<string>(() => string.Format("{0} {1}:{2}:{3}", dateTimePickerStart.Text, numericUpDownHourStart.Value, numericUpDownMinutsStart.Value, numericUpDownSecondStart.Value)));
                string dateTimeEnd = (string)Invoke(new Func<string>(() => string.Format("{0} {1}:{2}:{3}", dateTimePickerEnd.Text, numericUpDownHour.Value, numericUpDownMinutsEnd.Value, numericUpDownSecondEnd.Value)));
                DateTime t_dtBegin = DateTime.Parse(dateTimeBegin);
                DateTime t_dtEnd = DateTime.Parse(dateTimeEnd);
                // The cast applies to TotalMilliseconds before the division by 1000, so the result
                // is in whole seconds with any fraction dropped: 1500 ms gives 1. An end before
                // the start gives a negative length, and the array allocation below then throws
                // and is logged.
                int rangeLength = (int)(t_dtEnd - t_dtBegin).TotalMilliseconds / 1000;
                string file = (string)Invoke(new Func<string>(() => Environment.CurrentDirectory + @"\FIFO_Data\" + treeView1.SelectedNode.Parent.Parent.Text + "\\" + treeView1.SelectedNode.Parent.Text + "\\" + treeView1.SelectedNode.Text + ".cap"));
                currentFile = file;
                fifoRead2.CloseFile();

                string[] fifo = currentFileName.Split('.');
                string fileTime = fifo[0].Replace("FIFO", "");
                string dateTime = fileTime.Split('-')[0] + "-" + fileTime.Split('-')[1] + "-" + fileTime.Split('-')[2] + " " + fileTime.Split('-')[3].Substring(0, 2) + ":" + fileTime.Split('-')[3].Substring(2, 2) + ":" + fileTime.Split('-')[3].Substring(4, 2);
                DateTime t_time = DateTime.Parse(dateTime);
                // Seconds from the file's start to the range start. The loop below discards one
                // block per second of this offset: a file starting at 10:30:45 with a range
                // starting at 10:30:50 loses its first five blocks. A negative offset discards
                // nothing.
                int startValue = (int)(t_dtBegin - t_time).TotalSeconds;
                int startSecond = 0;
                if (fifoRead2.Init_Read_Stream(file))
                {
                    int PointPerSecond = VK70xNMC.SAMPLING_RATE;
                    // The second count becomes a sample count, with SAMPLING_RATE samples per
                    // second.
                    rangeLength *= PointPerSecond;
                    ay = new double[rangeLength];
                    yy = new double[rangeLength];
                    while (true)
                    {
                        byte[] data = null;
                        if (startSecond < startValue)
                        {
                            data = fifoRead2.Read_FIFO_Data();
                            startSecond++;
                        }
                        else
                        {
                            data = fifoRead2.Read_FIFO_Data();

                            if (data == null)
                            {
                                fifoRead2.CloseFile();
                                break;
                            }
                            if (data.Length == 0)
                            {
                                fifoRead2.CloseFile();
                                break;
                            }

                            for (int i = 0; i < data.Length / 8; i++)
                            {
                                byte[] vol = new byte[8];
                                vol[0] = data[i * 8];
                                vol[1] = data[i * 8 + 1];
                                vol[2] = data[i * 8 + 2];
                                vol[3] = data[i * 8 + 3];
                                vol[4] = data[i * 8 + 4];
                                vol[5] = data[i * 8 + 5];
                                vol[6] = data[i * 8 + 6];
                                vol[7] = data[i * 8 + 7];
                                double v = BitConverter.ToDouble(vol, 0);
                                // Samples beyond ay's length are logged and not stored.
                                if (recordCount < ay.Length)
                                {
                                    ay[recordCount] = v;
                                    yy[recordCount] = v;
                                }
                                else
                                    LogStorage.Logs.Add(LogLevel.Error, string.Format("recordCount={0} 超范围", recordCount));
                                recordCount++;
                                fileCount++;
                                // The loop stops after exactly `rangeLength` samples. This break leaves
                                // only the inner for loop. The reader is closed first, so the next
                                // Read_FIFO_Data call returns null or empty and ends the outer
                                // loop.
                                if (recordCount >= rangeLength)
                                {
                                    fifoRead2.CloseFile();
                                    stopReadFile = false;
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    stopReadFile = false;
                    MessageBox.Show("打开文件失败,文件正在被使用!");
                }
            }
            catch (Exception ex)
            {
                stopReadFile = false;
                fifoRead2.CloseFile();
                LogStorage.Logs.Add(LogLevel.Error, " " + ex.Message + " \n" + ex.StackTrace + " ");
            }
            finally
            {
                // Writes the collected samples together with the current time and the local sample
                // count. If the allocation failed, ay is null and the count is 0.
                ExcelHelper.WriteCSV(ay, DateTime.Now, recordCount);
            }
        }

        /// <summary>
        /// 历史波形显示
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // language is fixed at 0, so only the first branch sets the scale.
                int language = 0;
                int kf = int.Parse(comboBox3.Text);
                double cell = kf / 10.0;
                if (language == 0)
                {
                    // For kf = 1000 ms per grid, maxPoint is 200000 and cell is 20000, which gives
                    // ten grid columns across an X axis from 0 to 200000; the title then reads
                    // "1s/格". For kf = 500, maxPoint is 100000 and the title reads "500ms/格".
                    maxPoint = kf * 2 * 100;
                    cell = kf / 5.0 * 100;
                }
                else if (language == 1)
                {
                    maxPoint = kf * 2 * 5;
                    cell = kf / 10.0 * 5;
                }
                else if (language == 2)
                {
                    maxPoint = kf * 2 * 2;
                    cell = kf / 10.0 * 2;
                }
                else if (language == 3)
                {
                    maxPoint = kf * 2;
                }
                else
                {
                    maxPoint = kf * 2/10;
                    cell = kf / 10.0 * 0.1;
                }
                GraphPane myPane = zedGraphControl1.GraphPane;
                if (kf < 1000)
                    myPane.XAxis.Title.Text = string.Format("{0}ms/格", kf);
                else
                    myPane.XAxis.Title.Text = string.Format("{0}s/格", kf / 1000);

                myPane.XAxis.Scale.Min = 0;
                myPane.XAxis.Scale.Max = maxPoint;
                myPane.XAxis.Scale.MinorStep = cell;
                myPane.XAxis.MinorTic.IsInside = true;
                myPane.XAxis.MajorGrid.DashOff = 1F;
                myPane.XAxis.Scale.MajorStep = cell;
                myPane.XAxis.Scale.Mag = 0;
                // A plot still running stops at its next sample, and its last point is drawn,
                // before the chart is cleared; the two never share the reader or the chart.
                stopReadFile = true;
                // A running plot thread blocks in Invoke until the UI thread runs its draw.
                // Pumping messages here lets those calls finish so the thread can see the flag and
                // exit; blocking with Join would leave both threads waiting on each other.
                while (showLineThread != null && showLineThread.IsAlive)
                    Application.DoEvents();
                ClearLine();
                // A batch export, or an export past the end of its file, leaves the stop flag set.
                stopReadFile = false;

                // ShowLine reads the file on a separate thread. It reads the picker and tree
                // controls, and DrawLineByData draws its points, on the UI thread.
                showLineThread = new Thread(new ThreadStart(ShowLine));
                showLineThread.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// 显示波形
        /// </summary>
        private void ShowLine()
        {
            // Reads the range from the pickers and refreshes any acquisition card writing this
            // file. It then reads 8-byte doubles and draws every 100th one, until rangeLength
            // samples have been read, the file ends or stopReadFile is set. With the default
            // one-second range, R samples per second give ceil(R / 100) points.
            try
            {
                // Each plot counts its own samples; fileCount is static and shared with
                // ExportDataToExcel, so each run resets it first.
                int recordCount = 0;
                fileCount = 1;

                string dateTimeBegin = (string)Invoke(new Func<string>(() => string.Format("{0} {1}:{2}:{3}",dateTimePickerStart.Text,numericUpDownHourStart.Value,numericUpDownMinutsStart.Value, numericUpDownSecondStart.Value)));
                string dateTimeEnd = (string)Invoke(new Func<string>(() => string.Format("{0} {1}:{2}:{3}", dateTimePickerEnd.Text, numericUpDownHour.Value, numericUpDownMinutsEnd.Value, numericUpDownSecondEnd.Value)));
                DateTime t_dtBegin = DateTime.Parse(dateTimeBegin);
                DateTime t_dtEnd = DateTime.Parse(dateTimeEnd);
                int rangeLength = (int)(t_dtEnd - t_dtBegin).TotalMilliseconds / 1000;
                string file = (string)Invoke(new Func<string>(() => Environment.CurrentDirectory + @"\FIFO_Data\" + treeView1.SelectedNode.Parent.Parent.Text + "\\" + treeView1.SelectedNode.Parent.Text + "\\" + treeView1.SelectedNode.Text + ".cap"));
                // Runs before the reader opens the file.
                this.reNewCaptureFile(file);
                currentFile = file;
                fifoRead.CloseFile();
                if (fifoRead.Init_Read_Stream(file))
                {
                    int PointPerSecond = VK70xNMC.SAMPLING_RATE;
                    rangeLength *= PointPerSecond;
                    double[] ay = new double[rangeLength];
                    double[] yy = new double[rangeLength];
                    while (true)
                    {
                        if (this.stopReadFile)
                        {
                            fifoRead.CloseFile();
                            return;
                        }
                        byte[] data = fifoRead.Read_FIFO_Data();

                        if (data == null)
                        {
                            fifoRead.CloseFile();
                            break;
                        }
                        if (data.Length == 0)
                        {
                            fifoRead.CloseFile();
                            break;
                        }

                        for (int i = 0; i < data.Length / 8; i++)
                        {
                            if (this.stopReadFile)
                            {
                                fifoRead.CloseFile();
                                return;
                            }
                            byte[] vol = new byte[8];
                            Array.Copy(data, i * 8, vol, 0, vol.Length);

                            double v = BitConverter.ToDouble(vol, 0);
                            // Only samples 0, 100, 200 and so on are drawn, and each one is also
                            // printed to the console.
                            if (recordCount % 100 == 0)
                            {
                                DrawLineByData(v, v, v);
                                Console.WriteLine(v);
                            }
                            recordCount++;
                            // Checked only after the increment, so a range of length 0 (start
                            // equal to end) never matches, and the plot runs to the end of the
                            // file or until it is stopped. This break leaves only the for loop;
                            // the outer loop then calls Read_FIFO_Data on the closed reader.
                            if (recordCount == rangeLength)
                            {
                                fifoRead.CloseFile();
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The thread ends here; the points already drawn stay on the chart.
                LogStorage.Logs.Add(LogLevel.Error, ex.Message + "\n" + ex.StackTrace);
            }
            finally
            {

            }
        }
        /// <summary>
        /// 刷新采样的数据
        /// </summary>
        private void reNewCaptureFile(string fileName)
        {
            // SaveFileName must match the full path text exactly. For each card, the break stops
            // at its first matching file, so each matching card is re-initialized once and the
            // scan goes on to the next card.
            foreach (DAQCard daqCard in MainForm.ListDAQCards)
            {
                foreach (FIFO_IO_FILE file in daqCard.ListFIFOFile)
                {
                    if (file.SaveFileName == fileName)
                    {
                        daqCard.reInitFIFOFiles();
                        daqCard.reInitWaveFiles();
                        break;
                    }
                }
            }
        }

        private void groupBox4_Enter(object sender, EventArgs e)
        {
        }

        private void radioButton8_CheckedChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// 批量导出，
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnBatchExport_Click(object sender, EventArgs e)
        {
            // Needs a file node at depth 2 to work out the directory and the first file the dialog
            // offers. The button stays disabled while the dialog is open and the export runs, and
            // it is enabled again after a cancel or once the export completes.
            using (DlgBatchExportForm form = new DlgBatchExportForm())
            {
                TreeNode fileNode = treeView1.SelectedNode;
                if (fileNode == null || fileNode.Level != 2)
                {
                    MessageBox.Show("请选中需要导出的起始文件");
                    return;
                }
                this.BtnBatchExport.Enabled = false;
                // group文件夹 device文件夹 这两个是有子分支的
                TreeNode group = fileNode.Parent;
                TreeNode device = group.Parent;
                // This local hides the static currentFile field, so the field is left unchanged.
                string currentFile = Environment.CurrentDirectory + @"\FIFO_Data\" + device.Text + "\\" + group.Text + "\\" + fileNode.Text + ".cap";
                form.FileDirectory = Path.GetDirectoryName(currentFile);
                form.StartFileName = Path.GetFileNameWithoutExtension(currentFile);
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Stops a running plot at its next check. The flag stays set until the next
                    // plot clears it.
                    stopReadFile = true;
                    string fisrt = form.StartFileName;
                    string last = form.EndFileName;
                    string[] strs = new string[] { fisrt, last };
                    List<FileInfo> files = form.fileinfos;
                    // Wait blocks the UI thread until every file is written.
                    Task task = new Task(() =>
                       {
                           BatchExportDataToExcel(files);
                       });
                    task.Start();
                    task.Wait();
                    MessageBox.Show("导出完毕!");
                }
                this.BtnBatchExport.Enabled = true;
            }
        }

 
    }
}
