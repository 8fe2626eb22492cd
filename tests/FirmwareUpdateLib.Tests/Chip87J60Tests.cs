using System;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace FirmwareUpdateLib.Tests
{
    public class Chip87J60Tests
    {
        [Theory]
        [InlineData("image.bin", "A5035A")]
        [InlineData("image.hex", "A5035A")]
        [InlineData("lf.hex", "A5035A")]
        [InlineData("image.bin", "")]
        public void UpdateProgramsTheImageAndTheSavedResetVector(string name, string switchHex)
        {
            byte[] image = Images.Make(300);
            byte[] switchCommand = { 0xA5, 0x03, 0x5A };
            string hex = Images.Hex(image, 0) + Images.End;
            byte[] file = name.EndsWith(".hex") ? Encoding.ASCII.GetBytes(name == "lf.hex" ? hex.Replace("\r\n", "\n") : hex) : image;
            using (Line line = new Line("Chip87J60", switchHex))
            using (Dialog.MessageBoxes boxes = new Dialog.MessageBoxes())
            {
                Chip87J60 dialog = new Chip87J60(line.Port, 115200, switchCommand, "Chip87J60", switchHex != "");
                Assert.Equal("Complete!", Dialog.Run(dialog, line.Write(name, file)));
                // Without a switch command the user is asked to power cycle the device.
                Assert.Equal(switchHex == "" ? 1 : 0, boxes.Texts.Count);
                CheckFlash(image, line.Received());
                dialog.Close();
            }
        }

        static void CheckFlash(byte[] image, byte[] flash)
        {
            Assert.Equal(new byte[] { 0x01, 0xEF, 0xFC, 0xF0 }, Slice(flash, 0, 4));
            Assert.Equal(Slice(image, 4, 296), Slice(flash, 4, 296));
            Assert.Equal(new byte[] { 0xff, 0xff, 0xff, 0xff }, Slice(flash, 300, 4));
            Assert.Equal(Slice(image, 0, 4), Slice(flash, 0x1F7FC, 4));
        }

        /// <summary>The boot loader answers only after the first attempt failed, and Start is
        /// clicked again with another file meanwhile: the retry writes the saved reset vector, and
        /// the running update keeps its image.</summary>
        [Fact]
        public void RetryAndASecondStartKeepTheImageAndItsResetVector()
        {
            byte[] image = Images.Make(300);
            using (Line line = new Line(null))
            using (Dialog.MessageBoxes boxes = new Dialog.MessageBoxes())
            {
                Chip87J60 dialog = new Chip87J60(line.Port, 115200, null, "Chip87J60", false);
                string other = line.Write("other.bin", Images.Make(299));
                Assert.Equal("Complete!", Dialog.Run(dialog, line.Write("image.bin", image), "Erase falsh...", () =>
                {
                    Thread.Sleep(1500);
                    line.Answer("Chip87J60");
                    Dialog.Get<TextBox>(dialog, "FilePath_L").Text = other;
                    Dialog.Get<Button>(dialog, "Start").PerformClick();
                }));
                CheckFlash(image, line.Received());
                dialog.Close();
            }
        }

        [Fact]
        public void CommandBoxesBuildTheSwitchFrameWithoutAGivenCommand()
        {
            Chip87J60 dialog = new Chip87J60(new SerialPort(), 115200, null, "Chip87J60", false);
            dialog.Show();
            Dialog.Get<CheckBox>(dialog, "SwitchMode").Checked = true;
            Dialog.Get<TextBox>(dialog, "TXT1").Text = "01";
            Dialog.Get<TextBox>(dialog, "TXT2").Text = "02";
            typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Dialog.Get<TextBox>(dialog, "TXT2"), new object[] { new KeyEventArgs(Keys.D2) });
            Assert.Equal(new byte[] { 0x04, 0x01, 0x02, 0x07 }, Slice(dialog.SwitchCmd, 0, 4));
            Assert.Equal(new[] { "04", "07" }, new[] { Dialog.Get<TextBox>(dialog, "TXT_Lenght").Text, Dialog.Get<TextBox>(dialog, "TXT_checksum").Text });
            dialog.Close();
        }

        static byte[] Slice(byte[] data, int start, int length)
        {
            byte[] slice = new byte[length];
            Array.Copy(data, start, slice, 0, length);
            return slice;
        }

        [Fact]
        public void LoadRules()
        {
            Dialog.CheckLoadRules(new Chip87J60(new SerialPort(), 115200, null, "Chip87J60", false),
                "Load firmware file first.", "notes is not firmware file!", Path.GetTempPath() + "chip87j60.Bin");
        }

        [Fact]
        public void SilentDeviceFailsToConnect()
        {
            using (Line line = new Line(null))
            {
                Chip87J60 dialog = new Chip87J60(line.Port, 115200, new byte[] { 0xA5 }, "Chip87J60", true);
                Assert.Equal("Fail to Connect the Microchip!", Dialog.Run(dialog, line.Write("image.bin", Images.Make(300))));
                dialog.Close();
            }
        }

        [Fact]
        public void AbortEndsTheRetriesOfASilentBootLoader()
        {
            using (Line line = new Line(null))
            using (Dialog.MessageBoxes boxes = new Dialog.MessageBoxes())
            {
                Chip87J60 dialog = new Chip87J60(line.Port, 115200, null, "Chip87J60", false);
                Assert.Equal("Fail to write flash!", Dialog.Run(dialog, line.Write("image.bin", Images.Make(300)), "Erase falsh..."));
                dialog.Close();
            }
        }
    }
}
