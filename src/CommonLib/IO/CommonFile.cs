/*
 * Static helpers for folder work: list files by search pattern or by a set of extensions, copy a
 * folder tree, create folders (with a reachability check for UNC shares), list recipe files under
 * the model root strMtpPath, delete a folder, and compare two arrays element by element. The
 * recipe loaders, ForceDeleteDirctory and the FIFO and wave cleanup routines all go through the
 * pattern overload of GetAllFilesInDirectory, while DirectoryCopy and TestAndCreateDir go through
 * CreateDir. Each method handles errors its own way: some log and return false or an empty result,
 * some show a message box, and some rethrow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace CommonLib.IO
{
    public static class CommonFile
    {
        /// <summary>
        /// Model root, relative to the current directory. Model names are appended by plain string
        /// concatenation, so the trailing backslash must stay. Example: model "M1" gives .\mtp\M1.
        /// </summary>
        public static string strMtpPath = @".\mtp\";

        /// <summary>
        /// Lists only the top folder. The pattern goes to DirectoryInfo.GetFiles unchanged and
        /// nothing is caught, so a missing folder throws to the caller. No match gives an empty
        /// list, never null.
        /// </summary>
        public static List<FileInfo> GetAllFilesInDirectory(string strDirectory, string ext = "*.*")
        {
            List<FileInfo> fileInfo = new List<FileInfo>();
            DirectoryInfo fDirInfo = new DirectoryInfo(strDirectory);
            FileInfo[] fsInfo = fDirInfo.GetFiles(ext);
            {
                if (fsInfo.Length > 0) fileInfo.AddRange(fsInfo);
            }
            return fileInfo;
        }

        /// <summary>
        /// Matches by extension instead of by search pattern, ignoring case, and each entry must
        /// carry its leading dot. Example: {".Recipe"} becomes ".recipe", which matches "a.RECIPE"
        /// but not "a.XMLRecipe".
        /// </summary>
        public static List<FileInfo> GetAllFilesInDirectory(string strDirectory, string[] extArray)
        {
            List<FileInfo> fileInfo = new List<FileInfo>();
            List<string> listExt = new List<string>();
            foreach (string ext in extArray)
            {
                // extArray is read before the try, so a null array throws to the caller instead of
                // reaching the message box.
                listExt.Add(ext.ToLower());
            }
            try
            {
                DirectoryInfo fDirInfo = new DirectoryInfo(strDirectory);
                FileInfo[] fsInfo = fDirInfo.GetFiles("*.*");
                var retInfos = fsInfo.Where((info) =>
                {
                    // info.Extension already holds the dot part (".txt"), and GetExtension returns
                    // it unchanged. A file with no extension yields "" and matches only an empty
                    // entry.
                    string ext = Path.GetExtension(info.Extension).ToLower();
                    return listExt.Contains(ext);
                });
                fileInfo.AddRange(retInfos.ToArray());
            }
            catch (Exception ex)
            {

                // On any failure a box shows the message and the list comes back empty, so an
                // empty result can mean either no match or an error.
                MessageBox.Show(ex.Message);
            }

            return fileInfo;
        }
        /// <summary>
        /// Copies the files of srcPath, then recurses into each subfolder, creating destination
        /// folders as needed. With bOverWrite false, an existing target makes File.Copy throw,
        /// which ends the copy with false. Returns false when the source is missing, when any
        /// nested copy fails, or on an exception, which is logged. Files copied before a failure
        /// stay in place.
        /// </summary>
        static public bool DirectoryCopy(string srcPath, string DestPath, bool bOverWrite = true)
        {
            bool ret = false;
            try
            {
                // A relative srcPath resolves against the current directory.
                if (!Directory.Exists(Path.GetFullPath(srcPath))) return ret;

                if (!System.IO.Directory.Exists(DestPath))
                {
                    CreateDir(DestPath);
                }


                DirectoryInfo dir = new DirectoryInfo(srcPath);
                FileInfo[] fileInfo = dir.GetFiles(); //获取目录下（不包含子目录）的文件

                DirectoryInfo[] directoryInfo = dir.GetDirectories(); // 获取目录下（不包含子目录）的文件夹

                foreach (FileInfo fileinfo in fileInfo)
                {
                    string filePath = fileinfo.FullName;
                    string destFilePath = Path.Combine(DestPath, fileinfo.Name);
                    System.IO.File.Copy(filePath, destFilePath, bOverWrite);
                }

                foreach (DirectoryInfo subDir in directoryInfo)
                {
                    // 获取子文件夹路径
                    string subPath = subDir.FullName;
                    string destSubPath = Path.Combine(DestPath, subDir.Name);
                    // The first failing subfolder stops the walk, and the remaining subfolders are
                    // not copied.
                    if (!DirectoryCopy(subPath, destSubPath, bOverWrite)) return ret;
                }
                ret = true;
            }
            catch (Exception ex)
            {
                LOG.LogStorage.Logs.Add(LOG.LogLevel.Error, ex.ToString());
            }

            return ret;
        }
        /// <summary>
        /// Ensures strDir exists. It either returns true or throws: the catch sets false and
        /// rethrows, so callers must handle exceptions rather than a false result.
        /// </summary>
        static public bool TestAndCreateDir(string strDir)
        {
            bool ret = true;
            try
            {
                // An empty string means the current directory.
                if (strDir == "") strDir = ".\\";

                int shareEnd = 0;
                if (strDir.StartsWith("\\\\"))
                {

                    // For a UNC path, finds the backslash that ends the share name, so the
                    // \\server\share root can be checked first. Example: \\srv\data\logs gives
                    // IndexOf results 5 then 10, so serverName is \\srv\data. A bare \\srv\data
                    // has no third separator, so no check runs.
                    if ((shareEnd = strDir.IndexOf('\\', 2)) > 0 && (shareEnd = strDir.IndexOf('\\', shareEnd + 1)) > 0)
                    {
                        string serverName = strDir.Substring(0, shareEnd);
                        DirectoryInfo directoryInfo = new DirectoryInfo(serverName);
                        if (!directoryInfo.Exists)
                        {
                            // Stops here rather than trying to create the folder under an
                            // unreachable share.
                            throw new Exception(directoryInfo + "不存在,请检查连接");
                        }


                    }
                }

                DirectoryInfo dir = new DirectoryInfo(strDir);
                if (!dir.Exists)
                {
                    CreateDir(strDir);
                }

            }
            catch (Exception ex)
            {
                ret = false;
                throw;
            }
            return ret;
        }

        /// <summary>
        /// 根据模型加载参方集full
        /// </summary>
        /// <param name="ModelPath"></param>
        /// <returns></returns>
        static public string[] LoadXMLRecipeWithFullPathFromModelPath(string ModelPath)
        {
            List<string> listFiles = new List<string>();
            try
            {
                // A missing model folder is not an error: the array just comes back empty. Errors
                // are logged and return whatever was collected so far.
                if (Directory.Exists(strMtpPath + ModelPath))
                {
                    List<FileInfo> files = GetAllFilesInDirectory(strMtpPath + ModelPath, "*.XMLRecipe");
                    foreach (FileInfo item in files)
                    {
                        string file = item.FullName;
                        listFiles.Add(file);
                    }
                }
            }
            catch (Exception ex)
            {
                LOG.LogStorage.Logs.Add(LOG.LogLevel.Error, ex.Message + "\n" + ex.StackTrace);
            }
            return listFiles.ToArray();
        }
        /// <summary>
        /// Same lookup as LoadXMLRecipeWithFullPathFromModelPath, but for *.Recipe files and
        /// returning bare names. Example: .\mtp\M1\A.Recipe gives "A".
        /// </summary>
        static public string[] LoadRecipeFromModelPath(string ModelPath)
        {
            List<string> listFiles = new List<string>();
            try
            {
                if (Directory.Exists(strMtpPath + ModelPath))
                {
                    List<FileInfo> files = GetAllFilesInDirectory(strMtpPath + ModelPath, "*.Recipe");
                    foreach (FileInfo item in files)
                    {
                        string file = Path.GetFileNameWithoutExtension(item.FullName);
                        listFiles.Add(file);
                    }
                }
            }
            catch (Exception ex)
            {
                LOG.LogStorage.Logs.Add(LOG.LogLevel.Error, ex.Message + "\n" + ex.StackTrace);
            }
            return listFiles.ToArray();
        }

        /// <summary>
        /// 删除文件夹下所有文件夹、文件、文件夹
        /// </summary>
        /// <param name="Dir"></param>
        /// <returns></returns>
        static public bool ForceDeleteDirctory(string Dir)
        {
            try
            {
                // Files in Dir itself are deleted one by one before the recursive delete. A
                // missing Dir already throws here, through the message box and the rethrow. The
                // method returns true or throws.
                List<FileInfo> fileInfos = GetAllFilesInDirectory(Dir);
                foreach (FileInfo file in fileInfos)
                {
                    System.IO.File.Delete(file.FullName);
                }

                // Subfolders go with Dir. On failure the message box shows first, then the
                // exception is rethrown.
                System.IO.Directory.Delete(Dir, true);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                throw;
            }
            return true;
        }
        /// <summary>
        /// Compares element by element with Object.Equals, so boxed values must match in both type
        /// and value. Example: int[]{1,2} and int[]{1,2} give true, while int[]{1} and long[]{1}
        /// give false because Int32.Equals rejects an Int64. Two nulls give true through
        /// ReferenceEquals.
        /// </summary>
        static public bool ArraysEqual(Array a1, Array a2)
        {
            if (ReferenceEquals(a1, a2))
                return true;
            if (a1 == null || a2 == null)
                return false;
            if (a1.Length != a2.Length)
                return false;
            System.Collections.IList list1 = a1;
            System.Collections.IList list2 = a2;
            for (int i = 0; i < a1.Length; i++)
            {
                if (!Object.Equals(list1[i], list2[i])) return false;
            }
            return true;
        }
        /// <summary>
        /// 创建文件夹
        /// </summary>
        /// <param name="dir"></param>
        /// <returns></returns>
        static public bool CreateDir(string dir)
        {
            try
            {
                // Resolves dir against the current directory and creates it along with any missing
                // parents. Exceptions are rethrown, so the result is true or an exception.
                DirectoryInfo directoryInfo = new DirectoryInfo(Path.GetFullPath(dir));
                if (!directoryInfo.Exists)
                {
                    string sSubPath = Directory.GetCurrentDirectory();
                    string currdir = sSubPath.Replace(".", sSubPath);
                    directoryInfo.Create();

                    Console.WriteLine("The directory was created successfully.");
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return true;
        }
    }
}
