using System.IO;

namespace CommonLib.IO.File
{
    /// <summary>
    /// Writes the classic pcap format: a 24-byte global header, then a 16-byte record header
    /// (seconds, sub-second field, captured length, original length) before each packet. All
    /// fields are little-endian.
    /// </summary>
    public class PacketCaptureWriter
    {
        public const uint MagicNumber = 0xA1B2C3D4;
        public const int SnapLength = 0x40000;

        private readonly BinaryWriter writer;

        public PacketCaptureWriter(Stream stream, LinkLayerType linkType)
        {
            writer = new BinaryWriter(stream);
            writer.Write(MagicNumber);
            writer.Write((ushort)2);
            writer.Write((ushort)4);
            writer.Write(0);
            writer.Write(0);
            writer.Write(SnapLength);
            writer.Write((int)linkType);
        }

        public void Write(PacketCapture packet)
        {
            writer.Write(packet.Timestamp.Value);
            writer.Write(packet.Millseconds);
            writer.Write(packet.Packet.Count);
            writer.Write(packet.RawLength);
            writer.Write(packet.Packet.Array, packet.Packet.Offset, packet.Packet.Count);
        }

        public void Flush()
        {
            writer.Flush();
        }
    }
}
