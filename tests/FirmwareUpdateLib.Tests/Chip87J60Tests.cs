using System;
using System.IO;
using System.IO.Ports;
using System.Text;
using Xunit;

namespace FirmwareUpdateLib.Tests
{
    public class Chip87J60Tests
    {
        [Theory]
        [InlineData("image.bin", "A5035A")]
        [InlineData("image.hex", "A5035A")]
        [InlineData("image.bin", "")]
        public void UpdateProgramsTheImageAndTheSavedResetVector(string name, string switchHex)
        {
            byte[] image = Images.Make(300);
            byte[] switchCommand = { 0xA5, 0x03, 0x5A };
            byte[] file = name.EndsWith(".hex") ? Encoding.ASCII.GetBytes(Images.Hex(image, 0) + Images.End) : image;
            using (Line line = new Line("Chip87J60", switchHex))
            using (Dialog.MessageBoxes boxes = new Dialog.MessageBoxes())
            {
                Chip87J60 dialog = new Chip87J60(line.Port, 115200, switchCommand, "Chip87J60", switchHex != "");
                Assert.Equal("Complete!", Dialog.Run(dialog, line.Write(name, file)));
                // Without a switch command the user is asked to power cycle the device.
                Assert.Equal(switchHex == "" ? 1 : 0, boxes.Texts.Count);
                byte[] flash = line.Received();
                Assert.Equal(new byte[] { 0x01, 0xEF, 0xFC, 0xF0 }, Slice(flash, 0, 4));
                Assert.Equal(Slice(image, 4, 296), Slice(flash, 4, 296));
                Assert.Equal(new byte[] { 0xff, 0xff, 0xff, 0xff }, Slice(flash, 300, 4));
                Assert.Equal(Slice(image, 0, 4), Slice(flash, 0x1F7FC, 4));
                dialog.Close();
            }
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
