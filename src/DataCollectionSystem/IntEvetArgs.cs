using System;

namespace DataCollectionSystem
{
    /// <summary>
    /// A result code with its message, raised by IOCard on connect and receive.
    /// </summary>
    public class IntEvetArgs : EventArgs
    {
        public int Value { get; private set; }
        public string Message { get; private set; }

        public IntEvetArgs(int value, string message)
        {
            Value = value;
            Message = message;
        }
    }
}
