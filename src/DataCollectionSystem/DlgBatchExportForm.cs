/*
 * Lists the .cap files in FileDirectory and lets the user pick a start and an end file from two
 * combo boxes. The caller sets FileDirectory and StartFileName before showing the form, because
 * Load looks up StartFileName + ".cap" and reads its first match. Load sorts the files by the
 * number after the last '-', drops those created before the start file, and preselects the start
 * file in both boxes. The selection handlers write StartFileName and EndFileName, and clicking OK
 * trims fileinfos to the chosen number range, leaving it as the dialog's result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace DataCollectionSystem
{
    public partial class DlgBatchExportForm : Form
    {
        /// <summary>
        /// 要导出的文件
        /// </summary>
        public List<FileInfo> fileinfos { get; private set; } = null;

        /// <summary>
        /// 结束文件名
        /// </summary>
        public string EndFileName { get; private set; }
        /// <summary>
        /// 起始文件名
        /// </summary>
        public string StartFileName { get; set; }

        /// <summary>
        /// 数据存储路径
        /// </summary>
        public string FileDirectory { get; internal set; }

        public DlgBatchExportForm()
        {
            InitializeComponent();
        }

        private void DlgBatchExportForm_Load(object sender, EventArgs e)
        {
            // Files are ordered by the number after the last '-' in the name, so "run-9" sorts
            // before "run-10". A name with no '-' is parsed whole, and a name whose last part is
            // not an integer counts as 0.
            fileinfos = global::CommonLib.IO.CommonFile.GetAllFilesInDirectory(FileDirectory, "*.cap").OrderBy(fileinfo =>
            {
                string[] FileNameArry = Path.GetFileNameWithoutExtension(fileinfo.FullName).Split('-');
                int ArryLength = FileNameArry.Count();
                string FileMaxIndex = "0";
                if (ArryLength > 0)
                    FileMaxIndex = FileNameArry[ArryLength - 1];
                return int.TryParse(FileMaxIndex, out int index) ? index : 0;
            }).ToList();

            // The start file's creation time is the cut-off. Any file created earlier is dropped
            // even if its number falls inside the range chosen later.
            var startFileinfo = global::CommonLib.IO.CommonFile.GetAllFilesInDirectory(FileDirectory,StartFileName + ".cap");
            DateTime refTime = startFileinfo.ToArray()[0].CreationTime;
            // The loop walks backwards so that RemoveAt only shifts entries that have already been
            // checked.
            for (int i = this.fileinfos.Count - 1; i >= 0; i--)
            {
                if (this.fileinfos[i].CreationTime < refTime)
                {
                    this.fileinfos.RemoveAt(i);
                }
            }

            foreach (FileInfo fileinfo in this.fileinfos)
            {
                string FileName = Path.GetFileNameWithoutExtension(fileinfo.FullName);
                this.cmbStartFile.Items.Add(FileName);
                this.cmbEndFile.Items.Add(FileName);


            }
            // Start and end both default to the start file. Clicking OK without changing them
            // keeps only files whose number equals the start file's number.
            this.cmbStartFile.SelectedItem = StartFileName;
            this.cmbEndFile.SelectedItem = StartFileName;
            EndFileName = StartFileName;

        }

        /// <summary>
        /// 删除无效的文件：说明，先按照时间，然后按照文件名称即文件编号来删除
        /// </summary>
        private void RemoveInvalidateFile()
        {
            // This is the same key that Load sorts by. "run-12" gives 12, and "run-x" or "run"
            // give 0.
            Func<string, int> getMaxIdxFileName = (FileName) =>
            {
                string[] FileNameArry = FileName.Split('-');
                int ArryLength = FileNameArry.Count();
                string FileMaxIndex = "0";
                if (ArryLength > 0)
                    FileMaxIndex = FileNameArry[ArryLength - 1];
                return int.TryParse(FileMaxIndex, out int index) ? index : 0;
            };

            var startFileinfo = global::CommonLib.IO.CommonFile.GetAllFilesInDirectory(FileDirectory, StartFileName + ".cap");
            var endFileinfo = global::CommonLib.IO.CommonFile.GetAllFilesInDirectory(FileDirectory, EndFileName + ".cap");
            //文件编号
            int startNO = getMaxIdxFileName.Invoke(Path.GetFileNameWithoutExtension(startFileinfo.ToArray()[0].FullName));
            int endNO = getMaxIdxFileName.Invoke(Path.GetFileNameWithoutExtension(endFileinfo.ToArray()[0].FullName));

            // The range is inclusive. With start "a-3" and end "a-7", "a-5" is kept and "a-8" is
            // removed. If the end number is below the start number, every file is removed.
            for (int i = fileinfos.Count - 1; i >= 0; i--)
            {
                int fileNO = getMaxIdxFileName.Invoke(Path.GetFileNameWithoutExtension(fileinfos[i].FullName));
                if (fileNO > endNO || fileNO < startNO)
                {
                    fileinfos.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// BtnOK carries DialogResult.OK, so the form closes after this handler and the caller
        /// reads the trimmed fileinfos.
        /// </summary>
        private void BtnOK_Click(object sender, EventArgs e)
        {
            RemoveInvalidateFile();
        }



        private void cmbStartFile_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The items are names without extension, which RemoveInvalidateFile turns back into
            // "name.cap" lookups.
            StartFileName = cmbStartFile.SelectedItem.ToString();
        }

        private void cmbEndFile_SelectedIndexChanged(object sender, EventArgs e)
        {
            EndFileName = cmbEndFile.SelectedItem.ToString();
        }
    }
}
