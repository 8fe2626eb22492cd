using System.Text;
using Xunit;

namespace FirmwareUpdateLib.Tests
{
    public class W78E365Tests
    {
        [Theory]
        [InlineData("image.bin")]
        [InlineData("image.hex")]
        public void UpdateSendsTheBinaryImage(string name)
        {
            byte[] image = Images.Make(300);
            using (Line line = new Line("W78E365", "A5015A"))
            {
                byte[] file = name.EndsWith(".hex") ? Encoding.ASCII.GetBytes(Images.Hex(image, 0) + Images.End) : image;
                W78E365 dialog = new W78E365(line.Port, 115200, new byte[] { 0xA5, 0x01, 0x5A }, "W78E365", true);
                Assert.Equal("Complete !", Dialog.Run(dialog, line.Write(name, file)));
                Assert.Equal(image, line.Received());
                dialog.Close();
            }
        }
    }
}
