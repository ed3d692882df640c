// Stand-in for the RF21x receivers' SDK (a native library and its C# wrapper that no registry
// serves). It holds only what src/InputController/HIDRF21xController.cs calls. The receivers are
// the serial numbers listed comma-separated in the environment variable RF21X_HID; presses are
// lines "SERIAL KEYPAD KEY" on standard input (for example "KP1 5 B"), or rf21x.press in a test.
using System;
using System.Collections.Generic;
using System.Threading;

public class RF21xHidSerialNumbers : List<string>
{
}

public class RF21xMessage
{
    public int messageType;
    public int keypadId;
    public string data;
}

public static class rf21x
{
    public const int RF21X_DT_RF215 = 215;
    public const int RF21X_DT_RF217 = 217;
    public const int RF21X_QT_Single = 1;
    public const int RF21X_QT_Rush = 2;
    public const int RF21X_MT_Teacher = 1;
    public const int RF21X_MT_Student = 2;

    public static RF21xHidSerialNumbers getHidSerialNumber()
    {
        RF21xHidSerialNumbers serials = new RF21xHidSerialNumbers();
        serials.AddRange((Environment.GetEnvironmentVariable("RF21X_HID") ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
        return serials;
    }

    /// <summary>
    /// A press of key on keypad (0 is the teacher's remote) heard by the receiver with this serial.
    /// </summary>
    public static void press(string serial, int keypad, string key)
    {
        lock (RF21xDevice.open_devices)
        {
            RF21xDevice device;
            if (RF21xDevice.open_devices.TryGetValue(serial, out device))
                device.hear(keypad, key);
        }
    }

    static rf21x()
    {
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] parts = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                int keypad;
                if (parts.Length == 3 && int.TryParse(parts[1], out keypad))
                    press(parts[0], keypad, parts[2]);
            }
        });
        reader.IsBackground = true;
        reader.Start();
    }
}

public class RF21xDevice
{
    internal static readonly Dictionary<string, RF21xDevice> open_devices = new Dictionary<string, RF21xDevice>();

    private string serial;
    private int min, max;
    private int quizType;
    private readonly HashSet<int> answered = new HashSet<int>();
    private readonly Queue<RF21xMessage> messages = new Queue<RF21xMessage>();

    public bool open(int type, string path, int min, int max)
    {
        string serial = path.StartsWith("hid://") ? path.Substring("hid://".Length) : null;
        if (!rf21x.getHidSerialNumber().Contains(serial))
            return false;
        lock (open_devices)
        {
            this.serial = serial;
            this.min = min;
            this.max = max;
            quizType = 0;
            open_devices[serial] = this;
        }
        return true;
    }

    public void close()
    {
        lock (open_devices)
        {
            if (serial != null && open_devices.TryGetValue(serial, out RF21xDevice device) && device == this)
                open_devices.Remove(serial);
            serial = null;
        }
    }

    public bool startQuiz(int quizType)
    {
        lock (open_devices)
        {
            if (serial == null)
                return false;
            this.quizType = quizType;
            answered.Clear();
            return true;
        }
    }

    public bool startQuiz(int quizType, int a, int b)
    {
        return startQuiz(quizType);
    }

    public bool stopQuiz()
    {
        lock (open_devices)
        {
            quizType = 0;
            return serial != null;
        }
    }

    public bool setKeypadId(int id)
    {
        lock (open_devices)
            return serial != null && id >= min && id <= max;
    }

    public bool getMessage(RF21xMessage msg)
    {
        lock (open_devices)
        {
            if (messages.Count == 0)
                return false;
            RF21xMessage next = messages.Dequeue();
            msg.messageType = next.messageType;
            msg.keypadId = next.keypadId;
            msg.data = next.data;
            return true;
        }
    }

    // Called under the lock of open_devices. In a Single round each keypad's first press passes,
    // in a Rush round only the round's first press.
    internal void hear(int keypad, string key)
    {
        if (keypad != 0)
        {
            if (quizType == 0 || keypad < min || keypad > max || (quizType == rf21x.RF21X_QT_Rush ? answered.Count > 0 : answered.Contains(keypad)))
                return;
            answered.Add(keypad);
        }
        messages.Enqueue(new RF21xMessage { messageType = keypad == 0 ? rf21x.RF21X_MT_Teacher : rf21x.RF21X_MT_Student, keypadId = keypad, data = key });
    }
}
