/*
 * Stores raw FIFO buffers as packet records in a capture file and reads them back. For writing,
 * Init_Write_Stream opens a new file per board and channel under FIFO_Data, Write_FIFO_Data
 * appends one record per buffer, and CloseFile deletes old files in that folder, raises
 * EventCloseFile and closes the stream. For reading, Init_Read_Stream opens an existing file,
 * Read_FIFO_Data returns one record per call (null when no record comes back or on a logged
 * error), and CloseFile closes it. Both modes share the fs field, so one instance serves one
 * stream at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;


namespace CommonLib.IO.File
{
    /// <summary>
    /// FIFO的IO文件；基于pcap实现
    /// </summary>
    public class FIFO_IO_FILE
    {
        #region 属性
        /// <summary>
        /// 事件委托 ，关闭文件
        /// </summary>
        public EventHandler EventCloseFile;


        /// <summary>
        /// 保存文件名
        /// </summary>
        public string SaveFileName { get; private set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime StartTime { get; private set; }
        /// <summary>
        /// PCAP的写入
        /// </summary>
        private PacketCaptureWriter fifo_write;


        /// <summary>
        /// pcap的读取
        /// </summary>
        private PacketCaptureReader fifo_read;

        /// <summary>
        /// FIFO 文件流读写
        /// </summary>
        private FileStream fs;

        /// <summary>
        /// 车号
        /// </summary>
        private int carNO;
        /// <summary>
        /// 通道号信息
        /// </summary>
        private int channel;
        #endregion


        #region 文件流操作函数
        /// <summary>
        /// 初始化写文件流函数
        /// </summary>
        public void Init_Write_Stream(int vcardNo, int vchannel)
        {
            // Board and channel are stored one-based for folder names and logs. Example: vcardNo 0
            // and vchannel 2 write into FIFO_Data\card1\line3.
            carNO = vcardNo + 1;
            channel = vchannel + 1;
            StartTime = System.DateTime.Now;
            // The file sits under the current directory, and its name carries the start time to
            // the second.
            string SubPath = System.Environment.CurrentDirectory + string.Format(@"\FIFO_Data\card{0}\line{1}\FIFO{2}.cap", carNO, channel, DateTime.Now.ToString("yyyy-MM-dd-HHmmss"));
            string dir = Path.GetDirectoryName(SubPath);
            if (!Directory.Exists(dir))
            {
                System.IO.Directory.CreateDirectory(dir);
            }
            // Create empties a file with the same second-resolution name before writing from its
            // start.
            fs = new System.IO.FileStream(SubPath, System.IO.FileMode.Create);
            // Setting SaveFileName marks this as a write stream; CloseFile runs the cleanup only
            // when it is set.
            SaveFileName = SubPath;
            fifo_write = new PacketCaptureWriter(fs, LinkLayerType.User0);
            LOG.LogStorage.Logs.Add(LOG.LogLevel.Trace, $"{carNO}#板卡通道{channel}初始化写入数据流!");
        }

        /// <summary>
        /// 每次写FIFO的缓存
        /// </summary>
        /// <param name="fifoData"></param>
        public void Write_FIFO_Data(byte[] fifoData)
        {
            try
            {
                // Each buffer becomes one record whose raw length is its own length. Through the
                // PacketCapture constructors, its timestamp is midnight of the current day. Errors
                // are logged and swallowed, so the caller gets no failure signal.
                fifo_write.Write(new PacketCapture(fifoData));
                fifo_write.Flush();

            }
            catch (Exception ex)
            {
                LOG.LogStorage.Logs.Add(LOG.LogLevel.Error, $"{carNO}#板卡通道{channel}写入数据流失败!");
                LOG.LogStorage.Logs.Add(LOG.LogLevel.Error, ex.Message + "\n" + ex.StackTrace);
            }

        }


        /// <summary>
        /// 读FIFO流文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool Init_Read_Stream(string fileName)
        {
            bool ok = false;
            try
            {
                // Read access only, shared with a writer that still holds the file.
                fs = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                fifo_read = new PacketCaptureReader(fs);
                ok = true;
                LOG.LogStorage.Logs.Add(LOG.LogLevel.Trace, $"读取数据流初始化完成,读取文件为{fileName}.");
            }
            catch (Exception ex)
            {
                LOG.LogStorage.Logs.Add(LOG.LogLevel.Error, $"读取数据流初始化失败!");
                LOG.LogStorage.Logs.Add(LOG.LogLevel.Error, ex.Message + "\n" + ex.StackTrace);
                // If the reader could not be built over an opened file, that file is released
                // here.
                fs?.Close();
            }
            return ok;
        }

        /// <summary>
        /// 每次读FIFO的缓存
        /// </summary>
        public byte[] Read_FIFO_Data()
        {
            byte[] fifoData = null;
            try
            {
                byte[] bytes = new byte[12];
                var temp = new PacketCapture(bytes);
                // A null record, like an exception, makes this method return null.
                temp = fifo_read.Read();
                if (temp != null)
                {
                    // Packet.Array is the whole backing array of the segment, not just its Offset
                    // and Count window.
                    fifoData = temp.Packet.Array;
                }
            }

            catch (Exception ex)
            {
                LOG.LogStorage.Logs.Add(LOG.LogLevel.Error, $"读取数据流 读取失败!");
                LOG.LogStorage.Logs.Add(LOG.LogLevel.Error, ex.Message + "\n" + ex.StackTrace);
            }
            return fifoData;
        }
        /// <summary>
        /// 关闭当前FIFO流文件
        /// </summary>
        public void CloseFile()
        {
            try
            {
                if (fs != null)
                {
                    
                    
                    // Old files are removed before a written stream closes; a read stream has no
                    // SaveFileName. The current file is newly created, so its age keeps it.
                    if (SaveFileName != null)
                        DoEventCloseFile();
                    // CanRead is taken before Close because a closed stream reports false.
                    bool canRead = fs.CanRead;
                    fs.Close();
                    if (canRead)
                        LOG.LogStorage.Logs.Add(LOG.LogLevel.Trace, $"{carNO}#板卡通道{channel}数据流文件关闭.");
                    else
                        LOG.LogStorage.Logs.Add(LOG.LogLevel.Trace, $"写文件数据流文件关闭.");
                }
            }
            catch (Exception ex)
            {
                // If the cleanup throws, Close is not reached: the error is logged and the stream
                // stays open.
                LOG.LogStorage.Logs.Add(LOG.LogLevel.Error, $"{fs.Name}关闭失败!");
                LOG.LogStorage.Logs.Add(LOG.LogLevel.Error, ex.Message + "\n" + ex.StackTrace);
            }

        }

        /// <summary>
        /// 触发 关闭文件事件 
        ///  删除超过保留天数的文件
        /// </summary>
        private void DoEventCloseFile()
        {
            // Cleanup covers only files with the same extension in this board and channel folder.
            var dir = Path.GetDirectoryName(SaveFileName);
            var ext = Path.GetExtension(SaveFileName);
            int removeFileBeforeDays = DataCollectionSystem.MainForm.configValue.removeFileBeforeDays;// 最大保留天数
            List<FileInfo> fileInfos = IO.CommonFile.GetAllFilesInDirectory(dir, "*" + ext);
            foreach (FileInfo fL in fileInfos)
            {
                // TimeSpan.Days truncates to whole days. Example: with removeFileBeforeDays 7, a
                // file created 7 days 23 hours ago gives 7 and is kept; at 8 days it is deleted.
                if ((DateTime.Now - fL.CreationTime).Days > removeFileBeforeDays)
                {
                    System.IO.File.Delete(fL.FullName);
                }
            }

            // Subscribers run after the deletion and before CloseFile closes fs.
            EventCloseFile?.Invoke(this, new EventArgs());
        }



        #endregion

    }
}
