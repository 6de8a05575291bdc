/*
 * Tests FIFO_IO_FILE's pcap recording. Blocks of 32000 doubles (256000 bytes) written through
 * Init_Write_Stream must come back byte for byte through Init_Read_Stream, followed by null. The
 * tests also check the file layout directly, read a file that is still open for writing, and read
 * one truncated inside its last packet. Dispose removes the card folder after each test.
 */
using System;
using System.IO;
using CommonLib.IO.File;
using Xunit;

namespace DataCollectionSystem.Tests
{
    public class FifoFileTests : IDisposable
    {
        // Board index 8 writes under FIFO_Data\card9, which no other test uses.
        static readonly string CardDir = Path.Combine(Environment.CurrentDirectory, "FIFO_Data", "card9");

        public void Dispose()
        {
            if (Directory.Exists(CardDir))
                Directory.Delete(CardDir, true);
        }

        static byte[] Block(int seed)
        {
            double[] samples = new double[32000];
            for (int i = 0; i < samples.Length; i++)
                samples[i] = Math.Sin(seed + i * 0.001) * (seed + 1);
            byte[] block = new byte[256000];
            // BlockCopy counts bytes: 32000 doubles × 8 = 256000.
            Buffer.BlockCopy(samples, 0, block, 0, block.Length);
            return block;
        }

        static string Record(params byte[][] blocks)
        {
            var writer = new FIFO_IO_FILE();
            writer.Init_Write_Stream(8, 0);
            foreach (byte[] block in blocks)
                writer.Write_FIFO_Data(block);
            writer.CloseFile();
            // SaveFileName is resolved against the working directory.
            return Path.GetFullPath(writer.SaveFileName);
        }

        [Fact]
        public void RecordedBlocksComeBackAsPcapPacketsThenNull()
        {
            byte[][] blocks = { Block(0), Block(1), Block(2) };
            string file = Record(blocks);

            // Classic pcap: magic, version 2.4, link type user 0; then each record's lengths.
            byte[] head = new byte[40];
            using (var fs = File.OpenRead(file))
                fs.Read(head, 0, head.Length);
            // The global header holds the magic at offset 0, the version at 4 and 6, and the link
            // type at 20.
            Assert.Equal(0xA1B2C3D4u, BitConverter.ToUInt32(head, 0));
            Assert.Equal(2, BitConverter.ToUInt16(head, 4));
            Assert.Equal(4, BitConverter.ToUInt16(head, 6));
            Assert.Equal(147, BitConverter.ToInt32(head, 20));
            // The first record header starts at 24; its captured length is at 32 and its original
            // length at 36.
            Assert.Equal(256000, BitConverter.ToInt32(head, 32));
            Assert.Equal(256000, BitConverter.ToInt32(head, 36));
            // A 24-byte global header plus three records, each a 16-byte header and a block.
            Assert.Equal(24 + 3 * (16 + 256000), new FileInfo(file).Length);
            // Each packet is stamped with today's local midnight, counted in UTC.
            Assert.Equal(new DateTimeOffset(DateTime.Today).ToUnixTimeSeconds(), BitConverter.ToInt32(head, 24));

            // A reader closed part way releases the file for the next one.
            var first = new FIFO_IO_FILE();
            Assert.True(first.Init_Read_Stream(file));
            Assert.Equal(blocks[0], first.Read_FIFO_Data());
            first.CloseFile();

            var reader = new FIFO_IO_FILE();
            Assert.True(reader.Init_Read_Stream(file));
            foreach (byte[] block in blocks)
                Assert.Equal(block, reader.Read_FIFO_Data());
            // After the last packet the reader returns null rather than throwing.
            Assert.Null(reader.Read_FIFO_Data());
            reader.CloseFile();
        }

        [Fact]
        public void AFileStillBeingRecordedCanBeRead()
        {
            var writer = new FIFO_IO_FILE();
            writer.Init_Write_Stream(8, 1);
            writer.Write_FIFO_Data(Block(5));
            try
            {
                var reader = new FIFO_IO_FILE();
                // Opening succeeds while the writer still has the file open.
                Assert.True(reader.Init_Read_Stream(Path.GetFullPath(writer.SaveFileName)));
                Assert.Equal(Block(5), reader.Read_FIFO_Data());
                reader.CloseFile();
            }
            finally { writer.CloseFile(); }
        }

        [Fact]
        public void AFileCutShortGivesItsWholePacketsThenNull()
        {
            byte[][] blocks = { Block(3), Block(4) };
            string file = Record(blocks);

            // The second packet's header is whole, its data is cut after 1000 bytes.
            using (var fs = new FileStream(file, FileMode.Open))
                fs.SetLength(24 + 16 + 256000 + 16 + 1000);
            var reader = new FIFO_IO_FILE();
            Assert.True(reader.Init_Read_Stream(file));
            // The whole first packet comes back; the cut packet gives null, not partial data.
            Assert.Equal(blocks[0], reader.Read_FIFO_Data());
            Assert.Null(reader.Read_FIFO_Data());
            reader.CloseFile();
        }
    }
}
