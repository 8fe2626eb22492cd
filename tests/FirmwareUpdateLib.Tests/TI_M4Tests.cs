using System;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace FirmwareUpdateLib.Tests
{
    public class TI_M4Tests
    {
        [Fact]
        public void UpdateSendsThePayloadAfterTheHeader()
        {
            byte[] payload = Images.Make(300);
            byte[] file = new byte[13 + payload.Length];
            Encoding.ASCII.GetBytes("CPUM4FW010203").CopyTo(file, 0);
            payload.CopyTo(file, 13);
            using (Line line = new Line("TI_M4"))
            {
                TI_M4 dialog = new TI_M4(line.Port, "TI_M4") { DeviceBuadrate = 115200 };
                Assert.Equal("Complete !", Dialog.Run(dialog, line.Write("image.bin", file)));
                ProgressBar bar = Dialog.Get<ProgressBar>(dialog, "FW_ProgressBar");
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
                Dialog.Run(dialog, line.Write("image.bin", Images.Make(300)));
                Assert.Equal(new[] { "Firmware file is not correct!" }, boxes.Texts);
                Assert.Null(line.Received());
                dialog.Close();
            }
        }
    }
}
