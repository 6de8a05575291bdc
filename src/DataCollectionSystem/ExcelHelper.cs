/*
 * Writes arrays of sample values as text files into an excelExport folder under the current
 * directory, then opens that folder in the system file browser. SaveDataTableToExcel2 writes
 * tab-separated rows into a file ending in .xls. The ref-counter WriteCSV appends to one file
 * across calls, and the other WriteCSV overload writes a fresh numbered file on each call. Each
 * method calls OpenExportFolder from a finally block, so the folder opens even after an error.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
namespace DataCollectionSystem
{
    /// <summary>
    /// 将解调的数据存到Excel表中
    /// </summary>
    public class ExcelHelper
    {
        /// <summary>
        /// This field is shared by all ref-counter WriteCSV calls and is replaced only when
        /// startRowNO is 0. A caller must begin each sequence with 0 and then pass the returned
        /// counter back.
        /// </summary>
        static string LastExportFileName = string.Empty;
        /// <summary>
        /// 将数组存到Excel表中
        /// </summary>
        /// <param name="line1Datas"></param>
        /// <param name="line2Datas"></param>
        /// <param name="beginTime"></param>
        /// <param name="fileNumber"></param>
        public static void SaveDataTableToExcel2(double[] line1Datas, double[] line2Datas, DateTime beginTime, int fileNumber)
        {
            // The name carries a seconds-resolution timestamp plus fileNumber, so two calls in the
            // same second with the same number target the same file.
            String filePath = Environment.CurrentDirectory + string.Format(@"\excelExport\{0}_{1}.xls", DateTime.Now.ToString("yyyy-MM-dd-HHmmss"), fileNumber);
            String directoryPath = Path.GetDirectoryName(filePath);
            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }

            // The file is created outside the try block, so an error here goes to the caller with
            // no message box and the folder is not opened.
            Stream stream = File.Create(filePath);
            // Code page 0 selects the system's default code page.
            StreamWriter sw = new StreamWriter(stream, Encoding.GetEncoding(0));
            string str = "";
            try
            {
                str += string.Format("             报表数据      ");
                sw.WriteLine(str);
                str = "编  号";
                str += "\t";
                str += "   记 录 时 间  ";
                str += "\t";
                str += "通道1";
                str += "\t";

                sw.WriteLine(str);
                //写出各行数据
                string strTemp;
                // Row numbers start at 0, and every row carries the same beginTime. Only
                // line1Datas is written.
                for (int i = 0; i < line1Datas.Length; i++)
                {
                    strTemp = "";
                    strTemp += i.ToString();
                    strTemp += "\t";
                    strTemp += beginTime.ToString();
                    strTemp += "\t";
                    strTemp += line1Datas[i].ToString();
                    strTemp += "\t";
                    sw.WriteLine(strTemp);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "软件提示");
            }
            finally
            {
                // The writer and stream are closed whether or not writing failed.
                sw.Close();
                stream.Close();
                OpenExportFolder();
            }

        }

        /// <summary>
        /// 存数据到csv中
        /// </summary>
        /// <param name="datas"></param>
        /// <param name="FileName"></param>
        /// <param name="startRowNO">起始行编号</param>
        public static void WriteCSV(double[] datas, string FileName, ref int startRowNO)
        {
            try
            {
                // A counter of 0 starts a new file named by the current second.
                if (startRowNO == 0)
                {
                    LastExportFileName = Environment.CurrentDirectory + string.Format(@"\excelExport\{0}.csv", DateTime.Now.ToString("yyyy-MM-dd-HHmmss"));
                }

                String directoryPath = Path.GetDirectoryName(LastExportFileName);
                if (!Directory.Exists(directoryPath))
                {
                    Directory.CreateDirectory(directoryPath);
                }

                // OpenOrCreate followed by a seek to the end appends. A file already made in the
                // same second is extended rather than replaced.
                FileStream fs = new FileStream(LastExportFileName, FileMode.OpenOrCreate, FileAccess.Write);
                fs.Seek(0, SeekOrigin.End);

                StreamWriter sw = new StreamWriter(fs);

                string str = string.Empty;
                // The header row takes no ID. The counter moves from 0 to 1, so the first value
                // gets ID 1.
                if (startRowNO == 0)
                {
                    str = string.Format("ID,PointValue,");
                    sw.WriteLine(str);
                    startRowNO++;
                }

                for (int i = 0; i < datas.Length; i++)
                {
                    // Example: a first call with 3 values writes IDs 1 to 3 and returns the
                    // counter as 4, so the next call continues at ID 4.
                    str = string.Format("{0},{1},", startRowNO, datas[i]);
                    startRowNO++;
                    sw.WriteLine(str);
                }
                sw.Flush();
                //关闭流
                sw.Close();
                fs.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "软件提示" + ex.Message);
            }
            finally
            {
                OpenExportFolder();
            }
        }

        /// <summary>
        /// Opens excelExport through the shell. Mono's shell execute never reaches xdg-open, so on
        /// Unix that is started by name with the folder's full path.
        /// </summary>
        private static void OpenExportFolder()
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                System.Diagnostics.Process.Start("xdg-open", Path.GetFullPath(Environment.CurrentDirectory + @"\excelExport"));
            else
                System.Diagnostics.Process.Start(Environment.CurrentDirectory + @"\excelExport");
        }

        /// <summary>
        /// 存数据到csv中
        /// </summary>
        /// <param name="line1Datas"></param>
        /// <param name="beginTime"></param>
        /// <param name="fileNumber"></param>
        public static void WriteCSV(double[] line1Datas, DateTime beginTime, int fileNumber)
        {
            try
            {
                String filePath = Environment.CurrentDirectory + string.Format(@"\excelExport\{0}_{1}.csv", DateTime.Now.ToString("yyyy-MM-dd-HHmmss"), fileNumber);
                String directoryPath = Path.GetDirectoryName(filePath);
                if (!Directory.Exists(directoryPath))
                {
                    Directory.CreateDirectory(directoryPath);
                }
                // If a file with the same second and fileNumber already exists, nothing is
                // written, but the folder is still opened.
                if (!File.Exists(filePath))
                {
                    Stream stream = new FileStream(filePath, FileMode.Create, FileAccess.Write);//清空文件
                    StreamWriter sw = new StreamWriter(stream);

                    string str = string.Format("ID,PointValue,");
                    sw.WriteLine(str);

                    // fileNumber is the count of samples read, which can pass the array's
                    // length (a zero-second range still counts its first sample); only the
                    // samples that the array holds are written.
                    for (int i = 0; i < fileNumber && i < line1Datas.Length; i++)
                    {
                        // Unlike SaveDataTableToExcel2, IDs here start at 1.
                        str = string.Format("{0},{1},", i + 1, line1Datas[i]);
                        sw.WriteLine(str);
                    }
                    sw.Flush();
                    //关闭流
                    sw.Close();
                    stream.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "软件提示" + ex.Message);
            }
            finally
            {
                OpenExportFolder();
            }
        }

    }
}
