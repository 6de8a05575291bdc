using System.IO;

namespace CommonLib.IO.File
{
    /// <summary>
    /// Reads the files that PacketCaptureWriter writes, one packet at a time.
    /// </summary>
    public class PacketCaptureReader
    {
        private readonly BinaryReader reader;

        public PacketCaptureReader(Stream stream)
        {
            reader = new BinaryReader(stream);
            if (reader.ReadUInt32() != PacketCaptureWriter.MagicNumber)
                throw new InvalidDataException("不是pcap文件。");
            // Version, zone, accuracy, snap length and link type.
            reader.ReadBytes(20);
        }

        /// <summary>
        /// Returns the next packet in its own array, or null at the end of the file or where the
        /// last packet was cut short.
        /// </summary>
        public PacketCapture Read()
        {
            byte[] header = reader.ReadBytes(16);
            if (header.Length < 16)
                return null;
            int seconds = System.BitConverter.ToInt32(header, 0);
            int subSeconds = System.BitConverter.ToInt32(header, 4);
            int length = System.BitConverter.ToInt32(header, 8);
            int rawLength = System.BitConverter.ToInt32(header, 12);
            byte[] data = reader.ReadBytes(length);
            if (data.Length < length)
                return null;
            return new PacketCapture(data, rawLength, new UnixTime(seconds), subSeconds);
        }
    }
}
