using System;
using System.Windows.Forms;

namespace CommonLib.LOG
{
    /// <summary>
    /// A grid of log entries. Every Interval milliseconds it adds the entries of Logs at Level
    /// (-1 for every level) that it does not show yet, and scrolls to the newest.
    /// </summary>
    public class LogView : DataGridView
    {
        private readonly Timer timer = new Timer();
        private long lastNumber = -1;

        public LogCollection Logs { get; set; }
        public int Level { get; set; } = -1;

        /// <summary>
        /// The grid scrolls with its own scroll bars; this is the container-style switch that
        /// callers set, and has no effect.
        /// </summary>
        public bool AutoScroll { get; set; }

        public int Interval
        {
            get { return timer.Interval; }
            set { timer.Interval = value; }
        }

        public LogView()
        {
            ReadOnly = true;
            AllowUserToAddRows = false;
            RowHeadersVisible = false;
            Columns.Add("Time", "时间");
            Columns.Add("Message", "信息");
            Columns[0].Width = 180;
            Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            timer.Tick += (sender, e) => RefreshLogs();
            timer.Start();
        }

        /// <summary>
        /// Walks back from the newest entry to the last one shown, so it stays right after the
        /// ring has wrapped.
        /// </summary>
        public void RefreshLogs()
        {
            if (Logs == null) return;
            int count = Logs.Count((LogLevel)Level);
            int first = count;
            while (first > 0 && Logs.Fetch(Level, first - 1).Number > lastNumber)
                first--;
            for (int i = first; i < count; i++)
            {
                LogElement element = Logs.Fetch(Level, i);
                Rows.Add(element.TimeStamp.ToString("yyyy/MM/dd HH:mm:ss.fff"), element.Message);
                lastNumber = element.Number;
            }
            if (first < count)
                FirstDisplayedScrollingRowIndex = RowCount - 1;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
