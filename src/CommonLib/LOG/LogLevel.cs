namespace CommonLib.LOG
{
    /// <summary>
    /// Log entry levels. The numbers are the filters that MainForm.InitLog gives its log tabs.
    /// </summary>
    public enum LogLevel
    {
        Error = 0,
        Warning = 1,
        Trace = 2,
        Network = 4,
        MOTOR_Error = 7
    }
}
