/*
 * Drives the TI_M4 update dialog through Dialog.Run against a simulated serial Line, then checks
 * the returned status text, the progress bar, the Start button and the bytes the device side
 * received. Header builds a file with the 13-byte leading marker the dialog looks for, so tests
 * can compare a good file with a bare image. Each test closes its dialog at the end.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace FirmwareUpdateLib.Tests
{
    public class TI_M4Tests
    {
        /// <summary>A firmware file: "CPUM4FW", six unchecked bytes and a payload.</summary>
        static byte[] Header(int payloadLength)
        {
            // Thirteen header bytes plus the payload. Header(300) gives 313 bytes, with the
            // payload starting at offset 13, which UpdateSendsThePayloadAfterTheHeader relies on
            // when it slices out the expected bytes.
            byte[] file = new byte[13 + payloadLength];
            Encoding.ASCII.GetBytes("CPUM4FW010203").CopyTo(file, 0);
            Images.Make(payloadLength).CopyTo(file, 13);
            return file;
        }

        [Fact]
        public void UpdateSendsThePayloadAfterTheHeader()
        {
            byte[] file = Header(300);
            byte[] payload = new byte[300];
            Array.Copy(file, 13, payload, 0, 300);
            using (Line line = new Line("TI_M4"))
            {
                TI_M4 dialog = new TI_M4(line.Port, "TI_M4") { DeviceBuadrate = 115200 };
                Assert.Equal("Complete !", Dialog.Run(dialog, line.Write("image.bin", file)));
                ProgressBar bar = Dialog.Get<ProgressBar>(dialog, "FW_ProgressBar");
                // Both values equal the payload length, 300, not the 313-byte file size, so the
                // header bytes are not counted as progress.
                Assert.Equal(new[] { 300, 300 }, new[] { bar.Maximum, bar.Value });
                Assert.True(Dialog.Get<Button>(dialog, "Start").Enabled);
                Assert.Equal(payload, line.Received());
                dialog.Close();
            }
        }

        [Fact]
        public void FileWithoutTheHeaderIsRefused()
        {
            using (Line line = new Line("TI_M4"))
            using (Dialog.MessageBoxes boxes = new Dialog.MessageBoxes())
            {
                TI_M4 dialog = new TI_M4(line.Port, "TI_M4") { DeviceBuadrate = 115200 };
                // The bare image lacks the marker, so the dialog shows a message box instead of
                // writing, and nothing reaches the device.
                Dialog.Run(dialog, line.Write("image.bin", Images.Make(300)));
                Assert.Equal(new[] { "Firmware file is not correct!" }, boxes.Texts);
                Assert.Null(line.Received());
                dialog.Close();
            }
        }

        [Fact]
        public void LoadRules()
        {
            Dialog.CheckLoadRules(new TI_M4(new SerialPort(), "TI_M4"),
                "Load firmware file first.", "This file type is not correct!", Path.GetTempPath() + "ti_m4.bin");
        }

        [Fact]
        public void SilentDeviceFailsToConnect()
        {
            // A Line built with null gives no device answer, so the connect step fails and Start
            // is left enabled.
            using (Line line = new Line(null))
            {
                TI_M4 dialog = new TI_M4(line.Port, "TI_M4") { DeviceBuadrate = 115200 };
                Assert.Equal("Fail to Connect the boot loader!", Dialog.Run(dialog, line.Write("image.bin", Header(300))));
                Assert.True(Dialog.Get<Button>(dialog, "Start").Enabled);
                dialog.Close();
            }
        }

        [Fact]
        public void AbortStopsBetweenPackets()
        {
            using (Line line = new Line("TI_M4"))
            {
                TI_M4 dialog = new TI_M4(line.Port, "TI_M4") { DeviceBuadrate = 115200 };
                // The third argument is passed on to Dialog.Run. With a 60000-byte payload the run
                // ends as a flash-write failure and leaves no received file.
                Assert.Equal("Fail to write flash !", Dialog.Run(dialog, line.Write("image.bin", Header(60000)), "Writing..."));
                Assert.Null(line.Received());
                dialog.Close();
            }
        }
    }
}
