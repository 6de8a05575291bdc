/*
 * Immutable record of one captured packet: a byte segment, the original length of the packet, a
 * timestamp and a millisecond part. Every constructor funnels into the first one, which enforces
 * that the stored bytes never exceed the raw length. Overloads that omit values fill in midnight
 * of the current day, a millisecond part of 0 and, for the raw length, the byte count itself.
 */
using System.IO;


namespace CommonLib.IO.File
{
    public sealed class PacketCapture
    {
        readonly UnixTime _Timestamp;
        readonly System.ArraySegment<byte> _Packet;
        readonly int _RawLength;
        readonly int _Millseconds;

        public PacketCapture(System.ArraySegment<byte> packet, int rawLength, UnixTime timestamp, int millseconds)
        {
            // Example: 100 stored bytes with rawLength 60 throws, while rawLength 120 is accepted
            // as a record holding only part of the original data.
            if (packet.Count > rawLength)
                throw new System.ArgumentException("包内容长度不能大于原始长度。", "rawLength");

            _Packet = packet;
            _Timestamp = timestamp;
            _RawLength = rawLength;
            _Millseconds = millseconds;
        }

        /// <summary>
        /// Overloads that take a DateTime always pass 0 as the millisecond part.
        /// </summary>
        public PacketCapture(System.ArraySegment<byte> packet, int rawLength, System.DateTime timestamp)
            : this(packet, rawLength, UnixTime.FromDateTime(timestamp), 0)
        {
        }


        /// <summary>
        /// DateTime.Today is midnight of the current day, so all records built without a time on
        /// the same day share one timestamp.
        /// </summary>
        public PacketCapture(System.ArraySegment<byte> packet, int rawLength)
            : this(packet, rawLength, UnixTime.FromDateTime(System.DateTime.Today), 0)
        {
        }

        /// <summary>
        /// rawLength equals the segment count here, so the length check always passes.
        /// </summary>
        public PacketCapture(System.ArraySegment<byte> packet)
            : this(packet, packet.Count)
        {
        }

        /// <summary>
        /// The ArraySegment constructor rejects a null array, or an offset and count that run past
        /// its end.
        /// </summary>
        public PacketCapture(byte[] packetData, int offset, int count, int rawLength, UnixTime timestamp, int millseconds)
            : this(new System.ArraySegment<byte>(packetData, offset, count), rawLength, timestamp, millseconds)
        {
        }

        public PacketCapture(byte[] packetData, int offset, int count, int rawLength, System.DateTime timestamp)
            : this(new System.ArraySegment<byte>(packetData, offset, count), rawLength, UnixTime.FromDateTime(timestamp), 0)
        {
        }

        public PacketCapture(byte[] packetData, int rawLength, UnixTime timestamp, int millseconds)
            : this(new System.ArraySegment<byte>(packetData), rawLength, timestamp, millseconds)
        {
        }

        public PacketCapture(byte[] packetData, int rawLength, System.DateTime timestamp)
            : this(new System.ArraySegment<byte>(packetData), rawLength, UnixTime.FromDateTime(timestamp), 0)
        {
        }

        public PacketCapture(byte[] packetData, int rawLength)
            : this(new System.ArraySegment<byte>(packetData), rawLength, UnixTime.FromDateTime(System.DateTime.Today), 0)
        {
        }

        /// <summary>
        /// A null array fails on packetData.Length before any other constructor runs.
        /// </summary>
        public PacketCapture(byte[] packetData)
            : this(packetData, packetData.Length)
        {
        }

        /// <summary>
        /// The segment wraps the caller's array without copying, so later changes to that array
        /// show through.
        /// </summary>
        public System.ArraySegment<byte> Packet
        {
            get
            {
                return _Packet;
            }
        }
        public UnixTime Timestamp
        {
            get
            {
                return _Timestamp;
            }
        }
        public int Millseconds
        {
            get
            {
                return _Millseconds;
            }
        }

        public int RawLength
        {
            get
            {
                return _RawLength;
            }
        }


    }
}
