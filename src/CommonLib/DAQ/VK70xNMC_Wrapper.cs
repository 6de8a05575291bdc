/*
 * Declares the native acquisition library's entry points as static P/Invoke methods, plus a few
 * private byte helpers. Every import uses the cdecl convention and returns an int status, except
 * the version call, which returns a pointer. VK70xNMC treats a negative status as failure and, for
 * the read call, a positive one as a sample count. Arrays reach native code as pointers with no
 * size attached, so callers allocate them at full size beforehand; ref arguments receive values
 * the library writes.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;

// VK701NHC 调用dll
namespace CommonLib.DAQ
{
    public class VK70xNMC_Wrapper
    {
        /// <summary>
        /// The library is located on the first call to any import, so a missing DLL surfaces as an
        /// exception at that call. Cdecl must match the export on 32-bit x86; on x64 there is a
        /// single convention and the setting has no effect.
        /// </summary>
        private const string DLLName = "VK70xNMC_DAQ2.dll";

        /* 初始化板卡，开始进行数据采集前需要先调用该函数进行初始化
         * mci - 所使用的板卡id
         * refvol - 采样参考电压
         * bitmode - 采样位数
         * sr - 采样率
         * volrg15 - 通道1和通道5的采样幅度参数（当前固定）
         * volrg26 - 通道2和通道6的采样幅度参数（当前固定）
         * volrg37 - 通道3和通道7的采样幅度参数（当前固定）
         * volrg48 - 通道4和通道8的采样幅度参数（当前固定）
         * */
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_Initialize(int mci, double refvol, int bitmode, int sr, int volrg15, int volrg26, int volrg37, int volrg48);
        /// <summary>
        /// Takes the range parameters as one int array; only a pointer is passed, so the array must
        /// hold as many entries as the library reads.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_Initialize_2(int mci, double refvol, int bitmode, int sr, int npoints, int timeinval, int[] volrg);

        // 开始数据采集
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_StartSampling(int mci);
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_StartSampling_NPoints(int mci, int Npointsnums);
        /// <summary>
        /// Called by the capture thread after its loop ends, with the same card index that started
        /// sampling.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_StopSampling(int mci);

        /* 用于设置系统工作模式
         * mci - 所使用的板卡id
         * modelval - 工作模式：异步、同步、网络模式
         * samplemethod - 采样方式（采样到ADC数据缓冲区、或采样到SD卡）
         * sdfilefmt - 采样到SD文件格式（二进制、文本、二进制附加tag、文本附加tag）
         * */
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_Set_SystemMode(int mci, int modelval, int samplemethod, int sdfilefmt);

        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_Set_AdditionalFeature(int mci, int funcNo, int para1, double para2);
        /// <summary>
        /// byte[] and int[] are blittable, so they are pinned and passed without copying, and the
        /// library works on the caller's memory directly.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_Set_DeviceDefaultParameter(int mci, byte[] wrmodel, byte[] wrsn, int[] para);
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_Set_eNetParameter(int mci, byte[] para, int len);

        /* 获取ADC配置参数（暂无过滤器参数）
         * mci - 所使用的板卡id
         * sr - 采样率
         * npoints - 采样点数
         * timeintervals - 采样时间间隔
         * bitmode -采样位数
         * para - 通道采样幅度参数
         * timeout - 超时时间
         * */
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_Get_ADCConfigParameter(int mci, ref int sr, ref int npoints, ref int timeintervals, ref int bitmode, int[] para, int timeout);

        /// <summary>
        /// Each ref int is passed as a pointer to the caller's variable, so values the library
        /// writes appear there after the call.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_Get_SystemMode(int mci, ref int sysmode, ref int samplecmd, ref int sdfilefmt, int timeout);
        /// <summary>
        /// The output byte arrays come with no length argument, so each must be allocated large
        /// enough for what the library writes.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_Get_DeviceDefaultParameter(int mci, byte[] rdmodol, byte[] rdswver, byte[] rdhdver, byte[] rdsn, int[] para, int timeout);
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_Get_eNetParameter(int mci, byte[] tvalue, int timeout);
        /// <summary>
        /// Returns the native library's own version text; read it with Marshal.PtrToStringAnsi.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr VK70xNMC_GetVersionLot();

        /* 获取采样数据
         * mci - 所使用的板卡id
         * adcbuffer - 采样缓冲区
         * rsamplenum - 读取采样点数
         * */
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_GetOneChannel(int mci, int CHNum, double[] adcbuffer, int rsamplenum);
        /// <summary>
        /// The capture loop requests 1000 samples and copies result × 4 interleaved values out of
        /// adcbuffer. Its 128000-double buffer covers the 4000 values such a request can return.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_GetFourChannel(int mci, double[] adcbuffer, int rsamplenum);
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_GetAllChannel(int mci, double[] adcbuffer, int rsamplenum);
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_GetOneChannel_WithIOStatus(int mci, int CHNum, double[] adcbuffer, int rsamplenum, int ioenable);
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_GetFourChannel_WithIOStatus(int mci, double[] adcbuffer, int rsamplenum, int ioenable);
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_GetAllChannel_WithIOStatus(int mci, double[] adcbuffer, int rsamplenum, int ioenable);
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_GetFixedFourChannel_CH1CH2_IO2IO3(int mci, double[] adcbuffer, int rsamplenum);
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_GetFixedFourChannel_CH3CH4_IO2IO3(int mci, double[] adcbuffer, int rsamplenum);

        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_GetIOStatus(int mci, int[] iostatus);
        /// <summary>
        /// The blocking reads return their value through a ref argument and take a timeout by
        /// value.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_Get_AllIOS_Blocking(int mci, ref int iobuffer, int timeout);
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_Get_IO1_Blocking(int mci, ref int iovalue, int timeout);
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_Get_IO2_Blocking(int mci, ref int iovalue, int timeout);
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_Get_IO3_Blocking(int mci, ref int iovalue, int timeout);
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_Get_IO4_Blocking(int mci, ref int iovalue, int timeout);
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_Get_PWM_Blocking(int mci, ref double dutyval, ref int freqval, int timeout);
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_Get_DAC_Blocking(int mci, ref int dacvalue, int timeout);
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_Get_Counter_Blocking(int mci, ref int countervalue, int timeout);
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_Get_Temperature_Blocking(int mci, ref double tempvalue, int timeout);
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_Get_Freq_Blocking(int mci, ref int freqvalue, int timeout);

        /// <summary>
        /// char[] is not blittable. Under the default ANSI character set it is converted to
        /// single-byte characters and copied in only, so changes the library makes are not copied
        /// back.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_Set_SaveFileDeafultPath(int tflag, char[] defaultdir);
        /// <summary>
        /// para is filled in place and, like the other arrays here, has no length argument.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_Get_SDFileRuningInformation(int mci, int[] para);
        /// <summary>
        /// The SD file calls take only the card index, plus a file index for single-file
        /// operations, so their only result is the returned status.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_Enter_SDFileSystem(int mci);
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_Exit_SDFileSystem(int mci);
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_Get_SDFileDIR(int mci);
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_Get_OneSDFile(int mci, int fileindex);
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_Get_MultiSDFiles(int mci);
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_Delete_OneSDFile(int mci, int fileindex);
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_Delete_MultiSDFiles(int mci);

        // 服务器调用函数
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int Server_TCPClose(int portnumber);
        /// <summary>
        /// ScanListDevice opens this on TCP_PORT before any card can be listed, and CloseAllDevices
        /// closes the same port.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int Server_TCPOpen(int portnumber);
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int Server_Get_ServerPort(ref int iport);
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int Server_Bind_ConnectedClient(int tflag);
        /// <summary>
        /// Writes the client count through cnum; both callers then loop over positions 0 to cnum −
        /// 1.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int Server_Get_ConnectedClientNumbers(ref int cnum);
        /// <summary>
        /// mci is a position in the connected-client list. ihadble receives that client's handle
        /// and ipadr its null-padded address text; both callers pass a zeroed 128-byte buffer.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int Server_Get_ConnectedClientHandle(int mci, ref int ihadble, byte[] ipadr);
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int Server_Get_RxTotoalBytes(ref int totalbytesnum, int clrflag);

        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK702NHMC_Set_DeviceEnterUpgradeMode(int mci);

        /// <summary>
        /// Both progress values come back through the ref arguments.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_Get_ConvertBin2Text_Progress(ref int precent,ref int tstatus);
        /// <summary>
        /// filename uses the same ANSI, copy-in char[] marshalling as Set_SaveFileDeafultPath.
        /// </summary>
        [DllImport(DLLName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VK70xNMC_Start_ConvertBin2Text(char[] filename);
        

        // 未使用字符串转换方法
        private static string ByteToStr(byte[] bt, Encoding encoding)
        {
            // Decodes every byte, so trailing zero bytes become '\0' characters in the result
            // instead of ending it.
            return encoding.GetString(bt);
        }
        private static string ToHexStrFromByte(byte[] byteDatas)
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < byteDatas.Length; i++)
            {
                // Each byte becomes 0x, two upper-case hex digits and a comma, so {10, 255} gives
                // "0x0A,0xFF,". Trim removes only white space, so the final comma stays.
                builder.Append(string.Format("0x{0:X2}"+",", byteDatas[i]));
            }
            return builder.ToString().Trim();
        }
        /// <summary>
        /// True only when both arrays have the same length and equal bytes at every position. Two
        /// empty arrays compare true, and a null argument throws NullReferenceException.
        /// </summary>
        private static bool check_hex(byte[] data, byte[] reference)
        {
            if (data.Length != reference.Length)//如果带检测数组长度与参考数组的长度不一致，表示不连续
                return false;
            for(int i=0;i<data.Length;i++)
            {
                if (data[i] != reference[i])
                    return false;
            }
            return true;
        }
        // 数据采集缓存
        private static byte[] recvBuf = new byte[1032];
    }
}
