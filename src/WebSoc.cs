using System;
using System.Linq;
using Newtonsoft.Json;
using System.Windows.Forms;
using WebSocketSharp.Server;
using WebSocketSharp;

namespace TortaDor
{
    /// <summary>
    /// Each incoming websocket message is handed as raw text to the single ElriTra instance; no
    /// parsing happens here.
    /// </summary>
    public class WebSoc : WebSocketBehavior
    {
        protected override void OnMessage(MessageEventArgs e)
        {
            ElriTra.Instance.GotWSMsg(e.Data);
        }
    }
    /// <summary>
    /// Property names are lower camel case so they match the JSON keys exactly when deserialized.
    /// </summary>
    public class Message
    {
        public string cmd { get; set; }
        public int numControllers { get; set; }
        public int numBuzzers { get; set; }
    }
    /// <summary>
    /// Outgoing payload; fields that do not apply to an action keep their default false or zero.
    /// </summary>
    public class MessageSend
    {
        public string action { get; set; }
        public bool rush { get; set; }
        public bool buzzer { get; set; }
        public bool controller { get; set; }
        public int numBuzzers { get; set; }
        public int numControllers { get; set; }
        public int id { get; set; }
        public string key { get; set; }
        public bool buzzerStart { get; set; }
        public bool controllerStart { get; set; }
        public bool buzzerStop { get; set; }
        public bool controllerStop { get; set; }
    }
    internal static class Program
    {
        /// <summary>
        ///  The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            string currProcessname = System.Diagnostics.Process.GetCurrentProcess().ProcessName;
            // The running process counts itself, so more than one match means another copy with
            // the same process name is already open.
            if (System.Diagnostics.Process.GetProcesses().Where(p => p.ProcessName == currProcessname).Count() > 1) // If this process is already running
                return;  // Leave

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The main window is a shared single instance, which is also what websocket messages
            // are routed to.
            Application.Run(ElriTra.Instance);
        }
    }
}
