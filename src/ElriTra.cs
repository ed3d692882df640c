/*
 * Bridges a websocket quiz page and up to two RF receivers. Load starts a server on port 8181 with
 * the WebSoc service on "/". GotWSMsg turns each page command into connect, start, stop or
 * disconnect calls on the keypads' and buzzers' receivers, then broadcasts a JSON reply;
 * GetControllerInput broadcasts key presses the same way. The keypads and buzzers fields hold only
 * receivers that connected, and Disconnect clears both and turns both lights red.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json;
using WebSocketSharp.Server;
using TortaDor.InputController;

namespace TortaDor
{
    /// <summary>
    /// The main window. It serves the quiz page on ws://*:8181/, runs its commands on the
    /// receivers and sends their key presses back.
    /// </summary>
    public partial class ElriTra : Form
    {
        /// <summary>
        /// Set on the first read of Instance, so the window belongs to the thread that makes that
        /// read; the tests make it on their own STA thread.
        /// </summary>
        private static ElriTra instance;
        private WebSocketServer server;
        private RFController keypads;
        private RFController buzzers;

        public static ElriTra Instance
        {
            get
            {
                if (instance == null)
                    instance = new ElriTra();
                return instance;
            }
        }

        public ElriTra()
        {
            InitializeComponent();
        }

        private void ElriTra_Load(object sender, EventArgs e)
        {
            // Started in Load, so the server listens once the window loads; the tests wait for
            // Shown, which comes later, before connecting.
            server = new WebSocketServer(8181);
            server.AddWebSocketService<WebSoc>("/");
            server.Start();
        }

        private void ElriTra_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Releases both receivers before the server stops; with neither connected, Disconnect
            // only resets the lights.
            Disconnect();
            server.Stop();
        }

        public void GotWSMsg(string data)
        {
            // A cmd that matches no case falls through the switch and gets no reply.
            Message msg = JsonConvert.DeserializeObject<Message>(data);
            switch (msg.cmd)
            {
                case "connect":
                    Connect(msg);
                    break;
                case "start":
                case "rush":
                    // "start" runs a Single round and "rush" a Rush round; both reply with action
                    // "start", and the page tells them apart by the rush flag.
                    QuizType type = msg.cmd == "rush" ? QuizType.Rush : QuizType.Single;
                    // roundTime is read on the window's thread through Invoke, which returns a
                    // boxed decimal; 5 gives 5000 ms, and 0 leaves the round without a timer in
                    // Start.
                    int milliseconds = (int)(decimal)Invoke(new Func<decimal>(() => roundTime.Value)) * 1000;
                    // Each receiver's start result goes in its own flag, and a receiver that is
                    // not connected reports false.
                    Send(new MessageSend { action = "start", rush = type == QuizType.Rush, controllerStart = Start(keypads, type, milliseconds), buzzerStart = Start(buzzers, type, milliseconds) });
                    break;
                case "stop":
                    Send(new MessageSend { action = "stop", controllerStop = Stop(keypads), buzzerStop = Stop(buzzers) });
                    break;
                case "disconnect":
                    Disconnect();
                    Send(new MessageSend { action = "disconnect" });
                    break;
            }
        }

        public void GetControllerInput(string id, string data)
        {
            // int.Parse throws if id is not a number; key is passed on as received.
            Send(new MessageSend { action = "key", id = int.Parse(id), key = data });
        }

        private void Send(MessageSend reply)
        {
            // Broadcast sends the reply to every page session on "/", not only to the one that
            // sent the command.
            server.WebSocketServices["/"].Sessions.Broadcast(JsonConvert.SerializeObject(reply));
        }

        private void Connect(Message msg)
        {
            // Releases any earlier receivers first, so a repeated connect starts from null fields
            // and red lights.
            Disconnect();
            List<RFController> found = RecieverFinder.ToRFControllerList(RecieverFinder.FindRecievers(this));
            // Index into found: keypads take the first receiver found and buzzers the next, so
            // with one receiver and both kinds asked for, the buzzers get null and show yellow.
            int next = 0;
            MessageSend reply = new MessageSend { action = "connect", numControllers = msg.numControllers, numBuzzers = msg.numBuzzers };
            // A count of 0 skips that kind: its field stays null and its reply flag keeps its
            // default of false.
            if (msg.numControllers > 0)
            {
                keypads = Open(next < found.Count ? found[next++] : null, 0, msg.numControllers, ReceiverType.Controllers, keypadLight, keypadPort, "Keypads");
                // startController is called only on a receiver that Open returned, so a missing
                // one reports false.
                reply.controller = keypads != null && keypads.startController();
            }
            if (msg.numBuzzers > 0)
            {
                // Buzzer ids are shifted past the keypads: with 30 keypads, buzzer 2 reaches the
                // page as 32.
                buzzers = Open(next < found.Count ? found[next++] : null, msg.numControllers, msg.numBuzzers, ReceiverType.Buzzers, buzzerLight, buzzerPort, "Buzzers");
                reply.buzzer = buzzers != null && buzzers.startController();
            }
            Send(reply);
        }

        /// <summary>
        /// Connects ids 1 to max of the receiver, whose ids are then shifted by offset, and shows
        /// green for it, or yellow where it is missing or could not be connected.
        /// </summary>
        private RFController Open(RFController receiver, int offset, int max, ReceiverType receiverType, PictureBox light, Label port, string name)
        {
            bool connected = false;
            if (receiver != null)
            {
                receiver.SetAdditionalCountId(offset);
                connected = receiver.connect(1, max, receiverType);
            }
            // The label shows the port whenever a receiver was found, even if connecting it
            // failed.
            ShowStatus(light, connected ? Properties.Resources.green : Properties.Resources.yellow, port, receiver == null ? name : name + ": " + receiver.getPort());
            return connected ? receiver : null;
        }

        private static bool Start(RFController receiver, QuizType type, int milliseconds)
        {
            if (receiver == null)
                return false;
            // The timer is armed whatever the start call returned, but only for a positive
            // duration.
            bool started = receiver.startQuiz(type);
            if (milliseconds > 0)
                receiver.stopQuizWithTimer(milliseconds);
            return started;
        }

        private static bool Stop(RFController receiver)
        {
            if (receiver == null)
                return false;
            receiver.stopTimer();
            return receiver.stopQuiz();
        }

        private void Disconnect()
        {
            // The array holds the fields' current values, so a receiver that never connected or
            // was already released is skipped.
            foreach (RFController receiver in new[] { keypads, buzzers })
            {
                if (receiver != null)
                {
                    receiver.stopController();
                    receiver.disconnect();
                }
            }
            keypads = null;
            buzzers = null;
            ShowStatus(keypadLight, Properties.Resources.red, keypadPort, "Keypads");
            ShowStatus(buzzerLight, Properties.Resources.red, buzzerPort, "Buzzers");
        }

        private void ShowStatus(PictureBox light, Bitmap image, Label port, string text)
        {
            // Connect and Disconnect can run off the window's thread; the update is then posted to
            // it with BeginInvoke, which does not wait, and this method runs again there.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => ShowStatus(light, image, port, text)));
                return;
            }
            light.Image = image;
            port.Text = text;
        }

        private void setIdButton_Click(object sender, EventArgs e)
        {
            // Copied to a local so that a Disconnect clearing the field on another thread cannot
            // null it between the check and setID.
            RFController receiver = keypads;
            if (receiver == null)
                setIdResult.Text = "No keypads' receiver is connected";
            else
                setIdResult.Text = "Keypad ID " + keypadId.Value + (receiver.setID((int)keypadId.Value) ? " set" : " not set");
        }
    }
}
