/*
 * Exercises the W78E365 dialog over a simulated Line. It checks that a binary file and the same
 * image as Intel HEX, with either line ending, reach the device as identical bytes. It also checks
 * that a silent line fails to connect and that an aborted run leaves nothing received.
 */
using System.IO;
using System.IO.Ports;
using System.Text;
using Xunit;

namespace FirmwareUpdateLib.Tests
{
    public class W78E365Tests
    {
        [Fact]
        public void UpdateSendsTheBinaryImageOfABinAndThenOfHexWithEitherLineEnd()
        {
            byte[] image = Images.Make(300);
            using (Line line = new Line("W78E365", "A5015A"))
            {
                // One dialog is reused for all three runs, so each run starts from the state the
                // previous one left.
                W78E365 dialog = new W78E365(line.Port, 115200, new byte[] { 0xA5, 0x01, 0x5A }, "W78E365", true);
                Assert.Equal("Complete !", Dialog.Run(dialog, line.Write("image.bin", image)));
                Assert.Equal(image, line.Received());
                // A second Start in the same dialog: the busy picture was first shown by the first run's thread.
                foreach (string end in new[] { "\r\n", "\n" })
                {
                    // Removing the earlier run's output means the next assertion can only pass on
                    // bytes this run sends.
                    File.Delete(line.Dir + "/received.bin");
                    // The helper's hex text uses CRLF; the first pass keeps it and the second
                    // turns it into bare LF.
                    string hex = (Images.Hex(image, 0) + Images.End).Replace("\r\n", end);
                    Assert.Equal("Complete !", Dialog.Run(dialog, line.Write("image.hex", Encoding.ASCII.GetBytes(hex))));
                    Assert.Equal(image, line.Received());
                }
                dialog.Close();
            }
        }

        [Fact]
        public void LoadRules()
        {
            Dialog.CheckLoadRules(new W78E365(new SerialPort(), 115200, null, "W78E365", false),
                "Load W78E365 Firmware File First.", "notes is not firmware file!", Path.GetTempPath() + "w78e365.bin");
        }

        [Fact]
        public void SilentDeviceFailsToConnect()
        {
            using (Line line = new Line(null))
            {
                W78E365 dialog = new W78E365(line.Port, 115200, new byte[] { 0xA5 }, "W78E365", true);
                Assert.Equal("Fail to Connect the W78E365 !", Dialog.Run(dialog, line.Write("image.bin", Images.Make(300))));
                dialog.Close();
            }
        }

        [Fact]
        public void AbortStopsBetweenBlocks()
        {
            using (Line line = new Line("W78E365", "A5"))
            {
                W78E365 dialog = new W78E365(line.Port, 115200, new byte[] { 0xA5 }, "W78E365", true);
                // Sending 30000 bytes with "Writing..." passed on to Dialog.Run ends as "Failed"
                // with no received file.
                Assert.Equal("Failed", Dialog.Run(dialog, line.Write("image.bin", Images.Make(30000)), "Writing..."));
                Assert.Null(line.Received());
                dialog.Close();
            }
        }
    }
}
