// Test helpers: a serial line to the device stand-in, and a hand on a dialog's controls.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FirmwareUpdateLib.Tests
{
    /// <summary>A socat pty pair, the device stand-in playing a chip on its device end, and the
    /// host's open SerialPort on the other end.</summary>
    sealed class Line : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "fwline-" + Guid.NewGuid().ToString("N"));
        public readonly SerialPort Port;
        readonly Process socat;
        Process standIn;

        public Line(string chip, string switchHex = "")
        {
            Directory.CreateDirectory(Dir);
            socat = Start("socat", "pty,raw,echo=0,link=" + Dir + "/host,ignoreeof pty,raw,echo=0,link=" + Dir + "/device");
            Wait(() => File.Exists(Dir + "/host") && File.Exists(Dir + "/device"), 5);
            // Without a chip nothing answers on the device end, until Answer is called.
            if (chip != null)
                Answer(chip, switchHex);
            Port = new SerialPort(Dir + "/host", 115200);
            Port.Open();
        }

        /// <summary>Starts the device stand-in playing the chip.</summary>
        public void Answer(string chip, string switchHex = "")
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeviceStandIn.exe");
            standIn = Start("mono", exe + " " + chip + " " + Dir + "/device " + Dir + "/received.bin " + switchHex);
            Assert.Equal("ready", standIn.StandardOutput.ReadLine());
        }

        static Process Start(string file, string arguments)
        {
            return Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true });
        }

        /// <summary>The image that the stand-in wrote, or null when none came.</summary>
        public byte[] Received(string suffix = "")
        {
            string path = Dir + "/received.bin" + suffix;
            Wait(() => File.Exists(path), 3);
            return File.Exists(path) ? File.ReadAllBytes(path) : null;
        }

        public string Write(string name, byte[] content)
        {
            File.WriteAllBytes(Path.Combine(Dir, name), content);
            return Path.Combine(Dir, name);
        }

        public void Dispose()
        {
            Port.Dispose();
            foreach (Process process in new[] { standIn, socat })
                if (process != null && !process.HasExited)
                    process.Kill();
            Directory.Delete(Dir, true);
        }

        /// <summary>Pumps the UI thread's events until done or the time is up.</summary>
        public static void Wait(Func<bool> done, double seconds)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!done() && clock.Elapsed.TotalSeconds < seconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }

    static class Dialog
    {
        public static T Get<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>Shows the form, sets the file as Load File does, clicks Start and waits for
        /// the worker to end; once the status is at, it clicks Abort, or does then. Returns the
        /// status text. The file is held open for reading only, as by a viewer or on read-only
        /// media: Start only reads it.</summary>
        public static string Run(Form form, string file, string at = null, Action then = null, double seconds = 60)
        {
            form.Show();
            Get<TextBox>(form, "FilePath_L").Text = file;
            using (new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
                Get<Button>(form, "Start").PerformClick();
            FieldInfo running = form.GetType().GetField("m_bTheadIsOn");
            Label status = Get<Label>(form, "StatusInfo");
            then = then ?? new Action(Get<Button>(form, "Abort").PerformClick);
            Line.Wait(() =>
            {
                if (status.Text == at)
                {
                    at = null;
                    then();
                }
                return !(bool)running.GetValue(form);
            }, seconds);
            Line.Wait(() => false, 0.3);
            return Get<Label>(form, "StatusInfo").Text;
        }

        /// <summary>Start with no file asks for one; a dropped firmware file, held open for
        /// reading only, is taken with its size; a dropped file of another extension is refused and
        /// leaves them.</summary>
        public static void CheckLoadRules(Form form, string loadFirst, string refused, string firmware)
        {
            using (MessageBoxes boxes = new MessageBoxes())
            {
                form.Show();
                Get<Button>(form, "Start").PerformClick();
                File.WriteAllBytes(firmware, new byte[300]);
                using (new FileStream(firmware, FileMode.Open, FileAccess.Read, FileShare.Read))
                    Drop(form, firmware);
                Drop(form, Path.Combine(Path.GetTempPath(), "notes.txt"));
                Assert.Equal(new[] { loadFirst, refused }, boxes.Texts);
                Assert.Equal(new[] { firmware, "300" }, new[] { Get<TextBox>(form, "FilePath_L").Text, Get<Label>(form, "FWFileSize").Text });
                File.Delete(firmware);
                form.Close();
            }
        }

        static void Drop(Form form, string path)
        {
            DataObject data = new DataObject(DataFormats.FileDrop, new[] { path });
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(
                Get<Panel>(form, "DropFilePanel"),
                new object[] { new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.All) });
        }

        /// <summary>Answers every message box that opens while it is alive with its first button,
        /// and keeps their texts.</summary>
        public sealed class MessageBoxes : IDisposable
        {
            public readonly List<string> Texts = new List<string>();
            readonly Thread watcher;
            volatile bool stop;

            public MessageBoxes()
            {
                watcher = new Thread(() =>
                {
                    while (!stop)
                    {
                        foreach (Form box in OpenBoxes())
                        {
                            Texts.Add((string)Field(box, "msgbox_text"));
                            Button ok = ((Button[])Field(box, "buttons"))[0];
                            box.Invoke(new Action(ok.PerformClick));
                        }
                        Thread.Sleep(50);
                    }
                });
                watcher.Start();
            }

            static List<Form> OpenBoxes()
            {
                List<Form> boxes = new List<Form>();
                try
                {
                    foreach (Form form in Application.OpenForms)
                        if (form.GetType().Name == "MessageBoxForm" && form.IsHandleCreated && form.Visible)
                            boxes.Add(form);
                }
                catch (InvalidOperationException)
                {
                    // The list changed while it was read: look again on the next round.
                }
                return boxes;
            }

            static object Field(Form box, string name)
            {
                return box.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
            }

            public void Dispose()
            {
                stop = true;
                watcher.Join();
            }
        }
    }

    static class Images
    {
        /// <summary>A repeatable image of the given length, holding every byte value.</summary>
        public static byte[] Make(int length)
        {
            byte[] image = new byte[length];
            new Random(length).NextBytes(image);
            return image;
        }

        /// <summary>Intel HEX records, 16 data bytes each, CR LF line ends.</summary>
        public static string Hex(byte[] data, int address)
        {
            StringBuilder text = new StringBuilder();
            for (int i = 0; i < data.Length; i += 16)
            {
                byte[] chunk = new byte[Math.Min(16, data.Length - i)];
                Array.Copy(data, i, chunk, 0, chunk.Length);
                text.Append(Record(0, address + i, chunk));
            }
            return text.ToString();
        }

        public static string Record(int type, int address, params byte[] data)
        {
            StringBuilder record = new StringBuilder(":");
            byte sum = (byte)(data.Length + (address >> 8) + address + type);
            record.AppendFormat("{0:X2}{1:X4}{2:X2}", data.Length, address & 0xffff, type);
            foreach (byte b in data)
            {
                record.AppendFormat("{0:X2}", b);
                sum += b;
            }
            return record.AppendFormat("{0:X2}\r\n", (byte)-sum).ToString();
        }

        public const string End = ":00000001FF\r\n";
    }
}
