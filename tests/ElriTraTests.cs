/*
 * Drives the real window end to end. RunningWindow starts it on its own STA thread, connects a
 * websocket client in the page's place, and queues each broadcast as a MessageSend, while
 * rf21x.press plays a receiver's key press. Send and Press each wait up to five seconds for the
 * next reply. All tests share one window through IClassFixture, so each test connects again
 * itself. A dropped press gets no reply, so the tests prove a drop by pressing the teacher's key 0
 * next and checking that the reply they get is that one.
 */
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using WebSocketSharp;
using Xunit;

namespace TortaDor.Tests
{
    /// <summary>
    /// Runs the main window as the program does, on receivers KP1 and BZ1, with a websocket client
    /// on 127.0.0.1 in the quiz page's place.
    /// </summary>
    public class RunningWindow : IDisposable
    {
        private readonly Thread ui;
        private readonly WebSocket page = new WebSocket("ws://127.0.0.1:8181/");
        /// <summary>
        /// Filled on the websocket's receive thread and drained by Next on the test thread.
        /// </summary>
        private readonly BlockingCollection<MessageSend> replies = new BlockingCollection<MessageSend>();

        public RunningWindow()
        {
            // Set before the window exists, so a connect finds both KP1 and BZ1.
            Environment.SetEnvironmentVariable("RF21X_HID", "KP1,BZ1");
            ManualResetEvent shown = new ManualResetEvent(false);
            // Application.Run blocks for as long as the window is open, so the message loop gets
            // its own thread, and reading Instance here makes this thread own the window.
            ui = new Thread(() =>
            {
                ElriTra.Instance.Shown += (s, e) => shown.Set();
                Application.Run(ElriTra.Instance);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            // Shown comes after Load, so the server is listening before the client connects below.
            Assert.True(shown.WaitOne(20000));
            // The handler is attached before Connect so that no reply is missed.
            page.OnMessage += (s, e) => replies.Add(JsonConvert.DeserializeObject<MessageSend>(e.Data));
            page.Connect();
        }

        public MessageSend Send(string cmd, int numControllers = 0, int numBuzzers = 0)
        {
            MessageSend stray;
            // Empties any reply left from earlier, so the one returned answers this command.
            while (replies.TryTake(out stray)) { }
            page.Send(JsonConvert.SerializeObject(new Message { cmd = cmd, numControllers = numControllers, numBuzzers = numBuzzers }));
            return Next();
        }

        public MessageSend Press(string serial, int keypad, string key)
        {
            // Hands the key to the open receiver with that serial; Next then waits for the
            // broadcast it causes.
            rf21x.press(serial, keypad, key);
            return Next();
        }

        private MessageSend Next()
        {
            MessageSend reply;
            Assert.True(replies.TryTake(out reply, 5000), "no reply");
            return reply;
        }

        /// <summary>
        /// Runs action on the window's thread with the window's control of that name.
        /// </summary>
        public object OnWindow<T>(string name, Func<T, object> action) where T : Control
        {
            // Find also searches child controls; the lambda runs through Invoke because controls
            // may only be touched on the window's thread, and its result comes back as object.
            return ElriTra.Instance.Invoke(new Func<object>(() => action((T)ElriTra.Instance.Controls.Find(name, true)[0])));
        }

        // Closing must stop the receivers' reader threads, or the process would not end.
        public void Dispose()
        {
            page.Close();
            // Close on the window's thread raises FormClosed, which disconnects the receivers and
            // stops the server; the Join then checks that Application.Run returned.
            ElriTra.Instance.Invoke(new Action(ElriTra.Instance.Close));
            Assert.True(ui.Join(5000));
        }
    }

    public class ElriTraTests : IClassFixture<RunningWindow>
    {
        private readonly RunningWindow window;

        public ElriTraTests(RunningWindow window)
        {
            this.window = window;
        }

        private void ConnectBoth()
        {
            // With 30 keypads and 4 buzzers, buzzer ids start after 30.
            MessageSend connected = window.Send("connect", 30, 4);
            Assert.Equal("connect", connected.action);
            Assert.True(connected.controller && connected.buzzer);
            Assert.Equal(30, connected.numControllers);
            Assert.Equal(4, connected.numBuzzers);
        }

        [Fact]
        public void PressesInARoundReachThePageWithBuzzerIdsAfterTheKeypadsAndTheTeacherAsZero()
        {
            ConnectBoth();
            MessageSend started = window.Send("start");
            Assert.Equal("start", started.action);
            Assert.False(started.rush);
            Assert.True(started.controllerStart && started.buzzerStart);

            MessageSend key = window.Press("KP1", 5, "A");
            Assert.Equal("key", key.action);
            Assert.Equal(5, key.id);
            Assert.Equal("A", key.key);
            // BZ1 serves the buzzers, which are shifted past 30 keypads: 30 + 2 = 32.
            Assert.Equal(32, window.Press("BZ1", 2, "1").id);
            // Keypad 0 is the teacher's remote and passes in any round; KP1 has no shift, so the
            // id stays 0.
            Assert.Equal(0, window.Press("KP1", 0, "B").id);
        }

        [Fact]
        public void StopEndsTheRound()
        {
            ConnectBoth();
            window.Send("start");
            MessageSend stopped = window.Send("stop");
            Assert.Equal("stop", stopped.action);
            Assert.True(stopped.controllerStop && stopped.buzzerStop);

            // Called directly because no reply is expected: after stop, student presses are
            // dropped, so the next reply must be the teacher's and not keypad 6's.
            rf21x.press("KP1", 6, "A");
            Assert.Equal(0, window.Press("KP1", 0, "C").id);
        }

        [Fact]
        public void RushPassesOnlyTheRoundsFirstPress()
        {
            ConnectBoth();
            MessageSend started = window.Send("rush");
            Assert.Equal("start", started.action);
            Assert.True(started.rush && started.controllerStart);

            Assert.Equal(7, window.Press("KP1", 7, "A").id);
            // Dropped, because a Rush round passes only its first press, which keypad 7 already
            // made.
            rf21x.press("KP1", 8, "A");
            Assert.Equal(0, window.Press("KP1", 0, "D").id);
        }

        [Fact]
        public void TheRoundTimeEndsTheRound()
        {
            // Gives a 1 second round; the finally puts 0 back so that other tests' rounds have no
            // timer.
            window.OnWindow<NumericUpDown>("roundTime", box => box.Value = 1);
            try
            {
                ConnectBoth();
                window.Send("start");
                Assert.Equal(5, window.Press("KP1", 5, "A").id);
                // Waits past the 1000 ms timer so the round has ended before keypad 6 presses.
                Thread.Sleep(1500);
                rf21x.press("KP1", 6, "A");
                Assert.Equal(0, window.Press("KP1", 0, "E").id);
            }
            finally
            {
                window.OnWindow<NumericUpDown>("roundTime", box => box.Value = 0);
            }
        }

        [Fact]
        public void SetIdSaysWhetherTheKeypadsReceiverTookTheId()
        {
            Func<int, string> setId = id =>
            {
                window.OnWindow<NumericUpDown>("keypadId", box => box.Value = id);
                window.OnWindow<Button>("setIdButton", button => { button.PerformClick(); return null; });
                return (string)window.OnWindow<Label>("setIdResult", label => label.Text);
            };

            // Clears the keypads whatever an earlier test left, so the button first finds no
            // receiver.
            window.Send("disconnect");
            Assert.Contains("No keypads", setId(7));
            ConnectBoth();
            // With 30 keypads connected, 7 lies in 1 to 30 and is taken, while 99 does not.
            Assert.EndsWith("7 set", setId(7));
            Assert.EndsWith("99 not set", setId(99));
        }

        [Fact]
        public void AMissingReceiverAnswersFalseAndShowsYellowUntilDisconnect()
        {
            // Reads a light's top-left pixel, which is compared below with plain green, yellow and
            // red.
            Func<string, int> light = name => (int)window.OnWindow<PictureBox>(name, box => ((Bitmap)box.Image).GetPixel(0, 0).ToArgb());
            // Only KP1 is found now, so the keypads take it, and the buzzers get null and show
            // yellow.
            Environment.SetEnvironmentVariable("RF21X_HID", "KP1");
            try
            {
                MessageSend connected = window.Send("connect", 30, 4);
                Assert.True(connected.controller);
                Assert.False(connected.buzzer);
                Assert.Equal(Color.Green.ToArgb(), light("keypadLight"));
                Assert.Equal(Color.Yellow.ToArgb(), light("buzzerLight"));

                MessageSend started = window.Send("start");
                Assert.True(started.controllerStart);
                Assert.False(started.buzzerStart);
            }
            finally
            {
                // Restored before the disconnect so that later tests' connects find both receivers
                // again.
                Environment.SetEnvironmentVariable("RF21X_HID", "KP1,BZ1");
            }
            Assert.Equal("disconnect", window.Send("disconnect").action);
            // Disconnect resets both lights to red, including the yellow one.
            Assert.Equal(Color.Red.ToArgb(), light("keypadLight"));
            Assert.Equal(Color.Red.ToArgb(), light("buzzerLight"));
        }
    }
}
