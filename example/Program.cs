// Example host program: opens one firmware-update dialog on a serial port, the way a host
// program hands the dialog its own SerialPort.
//   mono Example.exe Chip87J60|W78E365|Valens|TI_M4 PORT BAUD [SWITCHCOMMANDHEX]
using System;
using System.IO.Ports;
using System.Windows.Forms;
using FirmwareUpdateLib;

static class Program
{
    [STAThread]
    static int Main(string[] args)
    {
        if (args.Length < 3)
        {
            Console.Error.WriteLine("usage: Example.exe Chip87J60|W78E365|Valens|TI_M4 PORT BAUD [SWITCHCOMMANDHEX]");
            return 2;
        }
        int baud = int.Parse(args[2]);
        byte[] switchCommand = new byte[args.Length > 3 ? args[3].Length / 2 : 0];
        for (int i = 0; i < switchCommand.Length; i++)
            switchCommand[i] = Convert.ToByte(args[3].Substring(2 * i, 2), 16);
        bool needSwitch = switchCommand.Length > 0;

        SerialPort port = new SerialPort(args[1], baud);
        port.Open();
        Form dialog;
        switch (args[0])
        {
            case "Chip87J60": dialog = new Chip87J60(port, baud, switchCommand, "Chip87J60", needSwitch); break;
            case "W78E365": dialog = new W78E365(port, baud, switchCommand, "W78E365", needSwitch); break;
            case "Valens": dialog = new Valens(port, baud, switchCommand, "Valens"); break;
            case "TI_M4": dialog = new TI_M4(port, "TI_M4 Firmware Update") { DeviceBuadrate = baud }; break;
            default: Console.Error.WriteLine("unknown dialog " + args[0]); return 2;
        }
        Application.Run(dialog);
        return 0;
    }
}
