/*
 * Runs the Valens dialog over a simulated Line that expects the switch bytes A5 02 5A, sending
 * both Intel HEX and raw binary images. Padded builds what the device should hold, because the
 * dialog sends whole 128-byte packets. A hex file with a base-address record plus data near the
 * top is split, so its extension block arrives as a separate received.bin.ext file while the main
 * image goes to received.bin.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Text;
using Xunit;

namespace FirmwareUpdateLib.Tests
{
    public class ValensTests
    {
        /// <summary>
        /// These are the same three bytes the Line is told to expect as the hex string "A5025A".
        /// </summary>
        static readonly byte[] Switch = { 0xA5, 0x02, 0x5A };

        /// <summary>The image as the device gets it: its last packet padded with 0xFF.</summary>
        static byte[] Padded(byte[] image)
        {
            // Rounds up to a whole number of 128-byte packets: 300 bytes gives (300 + 127) / 128 *
            // 128 = 384, so bytes 300 to 383 are 0xFF.
            byte[] padded = new byte[(image.Length + 127) / 128 * 128];
            for (int i = 0; i < padded.Length; i++)
                padded[i] = i < image.Length ? image[i] : (byte)0xff;
            return padded;
        }

        [Fact]
        public void HexWithEitherLineEndSendsItsExtensionBlockApartAndABinAfterItNone()
        {
            byte[] image = Images.Make(300);
            byte[] extension = Images.Make(32);
            string hex = Images.Hex(image, 0) + Images.Record(4, 0, 0x00, 0x01)
                + Images.Hex(extension, 0xFF80) + Images.End;
            // The extension block is one 128-byte packet: the 32 extension bytes followed by 96
            // bytes of 0xFF.
            byte[] expected = new byte[128];
            for (int i = 0; i < 128; i++)
                expected[i] = i < 32 ? extension[i] : (byte)0xff;
            using (Line line = new Line("Valens", "A5025A"))
            {
                Valens dialog = new Valens(line.Port, 115200, Switch, "Valens");
                foreach (string end in new[] { "\r\n", "\n" })
                {
                    Assert.Equal("Complete !", Dialog.Run(dialog, line.Write("image.hex", Encoding.ASCII.GetBytes(hex.Replace("\r\n", end)))));
                    Assert.Equal(Padded(image), line.Received());
                    Assert.Equal(expected, line.Received(".ext"));
                    // Clearing both received files means the next run, and the .bin run after the
                    // loop, are judged only on what they send.
                    File.Delete(line.Dir + "/received.bin");
                    File.Delete(line.Dir + "/received.bin.ext");
                }
                Assert.Equal("Complete !", Dialog.Run(dialog, line.Write("image.bin", image)));
                Assert.Equal(Padded(image), line.Received());
                // A plain binary has no extension block, so no .ext file is written.
                Assert.Null(line.Received(".ext"));
                dialog.Close();
            }
        }

        [Fact]
        public void HexWithABaseAndDataBelowTheExtensionBlockFailsToConvert()
        {
            // With a base address set, records from 0xF000 up go to the block at 0xFF80.
            string hex = Images.Hex(Images.Make(300), 0) + Images.Record(4, 0, 0x00, 0x01)
                + Images.Hex(Images.Make(16), 0xF000) + Images.End;
            string file = Path.GetTempPath() + "valens-f000.hex";
            File.WriteAllText(file, hex);
            Valens dialog = new Valens(new SerialPort(), 115200, Switch, "Valens");
            Assert.Equal("Fail to convert the input from hex to bin!", Dialog.Run(dialog, file));
            File.Delete(file);
            dialog.Close();
        }

        [Fact]
        public void LoadRules()
        {
            Dialog.CheckLoadRules(new Valens(new SerialPort(), 115200, Switch, "Valens"),
                "Load Valens Firmware File First.", "notes is not firmware file!", Path.GetTempPath() + "valens.hex");
        }

        [Fact]
        public void SilentDeviceFailsToConnect()
        {
            using (Line line = new Line(null))
            {
                Valens dialog = new Valens(line.Port, 115200, Switch, "Valens");
                Assert.Equal("Fail to Connect the Valens !", Dialog.Run(dialog, line.Write("image.bin", Images.Make(300))));
                dialog.Close();
            }
        }

        [Fact]
        public void AbortStopsBetweenPackets()
        {
            using (Line line = new Line("Valens", "A5025A"))
            {
                Valens dialog = new Valens(line.Port, 115200, Switch, "Valens");
                // Sends 40 full packets of 128 bytes. With "1" passed on, the run ends with
                // "Failed9" and leaves no received file.
                Assert.Equal("Failed9", Dialog.Run(dialog, line.Write("image.bin", Images.Make(128 * 40)), "1"));
                Assert.Null(line.Received());
                dialog.Close();
            }
        }
    }
}
