/*
 * Holds an in-memory log that several threads write through one lock on logRingList. Each Add
 * numbers a new LogElement and raises EventAdd. It then stores the element in a combined RingList
 * and in a per-level RingList created on first use of that level, and forwards a formatted line to
 * CLog4NetParser. RingList is a List<T> whose Capacity is the ring size; once full, each Add
 * overwrites the oldest slot. LogStorage exposes one static collection of 40000 entries shared by
 * the whole process.
 */
using System;
using System.Collections.Generic;

using System.Collections.Concurrent;
using System.Windows.Forms;
using System.IO;
namespace CommonLib.LOG
{
    public class LogCollection
    {
        /// <summary>
        /// Next element number; numbering starts at 0 and, as unchecked uint, wraps to 0 after
        /// uint.MaxValue.
        /// </summary>
        private uint elementCount;
        /// <summary>
        /// Once set, forwarding to log4net is skipped for the lifetime of this collection.
        /// </summary>
        private bool bInitError = false;
        RingList<LogElement> logRingList = new RingList<LogElement>();
        private Dictionary<LogLevel, RingList<LogElement>> classifiedLogRingList = new Dictionary<LogLevel, RingList<LogElement>>(10);
        public LogCollection(int maxSize)
        {
            // Monitor locks are reentrant, so the MaxSize setter taking the same lock again does
            // not deadlock.
            lock (logRingList)
            {
                MaxSize = maxSize;
            }
        }
        public LogCollection() { }

        public int MaxSize
        {
            get { return logRingList.MaxSize; }
            set
            {
                // Zero or negative sizes throw; List<T>.Capacity also throws if the value is below
                // the current Count.
                if (!(value > 0))
                    throw new ArgumentOutOfRangeException();
                lock (logRingList)
                {
                    logRingList.MaxSize = value;
                    foreach (KeyValuePair<LogLevel, RingList<LogElement>> keyValue in classifiedLogRingList)
                    {
                        keyValue.Value.MaxSize = value;
                    }
                }
            }
        }

        public int Count(LogLevel type)
        {
            lock (logRingList)
            {
                RingList<LogElement> elementData;
                // A negative level selects the combined list; a level never logged counts as 0.
                if (type < 0)
                {
                    elementData = logRingList;
                }
                else
                {

                    try
                    {
                        if (!classifiedLogRingList.TryGetValue(type, out elementData))
                            return 0;
                    }
                    catch (KeyNotFoundException)
                    {
                        return 0;
                    }
                }

                return elementData.Count;
            }
        }

        public uint ElementCount { get { return elementCount; } }



        public void Add(LogLevel level, string format, object arg0)
        {
            lock (logRingList)
            {
                // Formats first, then re-enters the same lock through the message overload.
                Add(level, string.Format(format, arg0));
            }
        }

        public void Add(LogLevel level, string format, params object[] args)
        {
            lock (logRingList)
            {
                Add(level, string.Format(format, args));
            }
        }

        private event EventHandler<LogElement> m_EventAdd;
        public event EventHandler<LogElement> EventAdd
        {
            add
            {
                // Only the first subscriber is kept; later ones are ignored until the current
                // handler is removed.
                if (m_EventAdd == null)
                {
                    m_EventAdd += value;
                }
            }
            remove
            {
                m_EventAdd -= value;
            }

        }

        /// <summary>
        /// Handlers of EventAdd run inside the lock, on the logging thread, before the element is
        /// stored.
        /// </summary>
        public void Add(LogLevel level, string message)
        {
            System.Diagnostics.Stopwatch w = new System.Diagnostics.Stopwatch();
            w.Start();
            lock (logRingList)
            {
                // Numbered with the pre-increment counter, so the first element gets 0.
                LogElement element = new LogElement(elementCount, level, message);
                if (m_EventAdd != null) m_EventAdd(this, element);
                double t1 = w.Elapsed.TotalMilliseconds;
                elementCount++;
                logRingList.Add(element);
                try
                {
                    try
                    {
                        int ThreadID = System.Threading.Thread.CurrentThread.ManagedThreadId;
                        // Produces a line such as "[Error],[7],disk full" for level, managed
                        // thread id and message.
                        string strMessage = string.Format("[{0}],[{1}],{2}", level, ThreadID, message);
                        if (!bInitError)
                            CLog4NetParser.WriteLine(strMessage);
                        double t2 = w.Elapsed.TotalMilliseconds;
                        RingList<LogElement> classifiedElementData;
                        if (classifiedLogRingList.TryGetValue(level, out classifiedElementData))
                        {
                            classifiedElementData.Add(element);
                        }
                        else
                        {
                            classifiedElementData = new RingList<LogElement>();
                            // Each per-level ring takes the combined ring's size at creation;
                            // later MaxSize changes update existing rings through the setter.
                            classifiedElementData.Capacity = logRingList.MaxSize;
                            classifiedElementData.Add(element);
                            classifiedLogRingList.Add(level, classifiedElementData);
                        }

                        double t3 = w.Elapsed.TotalMilliseconds;
                    }
                    catch (KeyNotFoundException)
                    {
                        RingList<LogElement> classifiedElementData;
                        classifiedElementData = new RingList<LogElement>();
                        classifiedElementData.Capacity = logRingList.MaxSize;
                        classifiedElementData.Add(element);
                        classifiedLogRingList.Add(level, classifiedElementData);
                    }
                    catch (Exception ex)
                    {
                        // Any other failure disables further log4net forwarding and reports once
                        // in a message box.
                        bInitError = true;
                        MessageBox.Show(ex.Message + ex.StackTrace);
                    }
                }
                finally
                {
                    w.Stop();
                    double t4 = w.Elapsed.TotalMilliseconds;
                }
            }
        }
        /// <summary>
        /// Walks the control tree recursively and hooks MouseDown on every descendant; calling it
        /// twice on the same tree attaches the handler twice, logging each press twice.
        /// </summary>
        public void HookAllCtrlLogHandler(Control ParentCtrl)
        {
            foreach (Control ctrl in ParentCtrl.Controls)
            {
                ctrl.MouseDown += BtnClickHandler;
                HookAllCtrlLogHandler(ctrl);
            }
        }
        /// <summary>
        /// Logs a Trace entry for any mouse button pressed on a hooked control, with its Name and
        /// Text.
        /// </summary>
        private void BtnClickHandler(object sender, EventArgs e)
        {
            if (sender is Control)
            {
                Control ctrl = sender as Control;

                Add(LogLevel.Trace, ctrl.Name + "[Caption: " + ctrl.Text + "]Clicked");

            }
        }


        /// <summary>
        /// A negative type reads the combined list; a level with no entries makes the dictionary
        /// indexer throw KeyNotFoundException. Index 0 is the oldest retained entry, mapped to a
        /// slot by RingList.Get.
        /// </summary>
        public LogElement Fetch(int type, int index)
        {
            lock (logRingList)
            {
                RingList<LogElement> elementData;
                if (type < 0)
                {
                    elementData = logRingList;
                }
                else
                {
                    elementData = classifiedLogRingList[(LogLevel)type];
                }
                if (index < 0 || index >= elementData.Count)
                {
                    throw new ArgumentOutOfRangeException();
                }
                return elementData.Get(index);
            }
        }


        /// <summary>
        /// Writes number, millisecond timestamp and message per line, comma separated, in the
        /// underlying list's slot order.
        /// </summary>
        public void WriteToStream(StreamWriter stream)
        {
            lock (logRingList)
            {
                foreach (var item in logRingList)
                {
                    stream.WriteLine("{0},{1},{2}", item.Number.ToString(), item.TimeStamp.ToString("yyyy/MM/dd HH:mm:ss.fff"), item.Message);
                }
            }
        }
    }

    /// <summary>
    /// Captures the creation time and the creating thread's id, so both reflect the caller of Add.
    /// </summary>
    public class LogElement : EventArgs
    {
        public int MaxSize { get; set; }
        public uint Number { get; private set; }
        public DateTime TimeStamp = DateTime.Now;
        public LogLevel Level { get; private set; }
        public string Message = string.Empty;
        public int ThreadID = 0;
        public LogElement(uint number, LogLevel level, string message)
        {
            Number = number;
            Level = level;
            TimeStamp = System.DateTime.Now;
            Message = message;
            ThreadID = System.Threading.Thread.CurrentThread.ManagedThreadId;
        }
    }
    public class LogEventArgs : EventArgs
    {
        public String Msg = string.Empty;
        public int ErrorLevel = 0;
        public LogEventArgs() { }
        public LogEventArgs(string Msg, int ErrorLevel)
        {
            this.Msg = Msg;
            this.ErrorLevel = ErrorLevel;
        }
    }

    /// <summary>
    /// last is the next slot to write. Once the list is full that slot also holds the oldest item,
    /// which is why Get offsets by last.
    /// </summary>
    public class RingList<T> : List<T>
    {
        private int first = 0, last = 0, validSize = 0;

        public int MaxSize
        {
            get
            {
                return this.Capacity;
            }
            set
            {
                this.Capacity = value;
            }
        }
        public new void Add(T item)
        {
            if (this.Count < this.Capacity)
            {
                base.Add(item);
            }
            else
            {
                this[last] = item;
            }

            // Example with Capacity 3: after A, B, C the list is [A,B,C] with last 0; adding D
            // gives [D,B,C] with last 1.
            last = (last + 1) % this.Capacity;

            // The write index reaching first means the oldest item was overwritten, so first
            // advances and validSize stops growing.
            if (first == last)
            {
                first = (first + 1) % this.Capacity;
            }
            else
                validSize++;
        }




        /// <summary>
        /// 返回实际位置的对象
        /// </summary>
        public T Get(int Index)
        {
            // Maps a logical index to a slot: in [D,B,C] with last 1 and Count 3, Get(0) reads
            // slot 1, B, the oldest; before wrap, with Count 2 and last 2, Get(0) reads slot 0.
            int pos = (Index + last) % Count;
            return this[pos];
        }
        public void Remove()
        {
            if (first == last)
            {
                throw new InvalidOperationException();
            }

            // Drops the reference only; the List's Count is unchanged and the slot stays in place
            // holding default(T).
            this[first] = default(T); // 清除相应引用，帮助GC回收
            first = (first + 1) % this.Capacity;

            validSize--;
        }

        /// <summary>
        /// Hides List&lt;T&gt;.Clear, so calls made through a List&lt;T&gt; reference reach the
        /// base method and leave first, last and validSize untouched.
        /// </summary>
        public new void Clear()
        {
            if (validSize > 0)
            {
                base.Clear();
                validSize = 0;
                first = 0;
                last = 0;
            }
        }
    }
    public class LogStorage
    {
        private static LogCollection m_Logs = new LogCollection(40000);
        public static LogCollection Logs
        {
            get { return m_Logs; }
        }
        /// <summary>
        /// Resizes the shared static collection, so constructing any instance changes the size for
        /// every user.
        /// </summary>
        public LogStorage(int maxSize)
        {
            Logs.MaxSize = maxSize;
        }
    }
}
