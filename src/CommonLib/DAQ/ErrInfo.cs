/*
 * Holds an integer error code and its message text, both private and set once by the constructor.
 */
using System.Windows.Forms;

namespace CommonLib.DAQ
{
    public class ErrInfo
    {
        int ErrorCode = 0;
        string ErrorInfo = string.Empty;

        public ErrInfo(int ErrorCode, string ErrorInfo)
        {
            this.ErrorCode = ErrorCode;
            this.ErrorInfo = ErrorInfo;
        }
    }
}
