/*
 * Wraps RF21x HID receivers so the ElriTra window can drive each one as an RFController.
 * FindRecievers builds one wrapper per HID serial number that rf21x reports, and connect opens
 * that receiver by its serial. startController then begins a single-answer quiz and starts a
 * thread that polls for messages and passes each key to the window's GetControllerInput. Teacher
 * input arrives as id "0", and student input arrives as the keypad id plus the offset from
 * SetAdditionalCountId. A quiz can be restarted by type, stopped at once, or stopped later by a
 * one-shot timer.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;

namespace TortaDor.InputController
{
    class RecieverFinder
    {
        public static List<HIDRF21xController> FindRecievers(ElriTra window)
        {
            List<HIDRF21xController> controllers = new List<HIDRF21xController>();

            RF21xHidSerialNumbers controllerSerialNames = rf21x.getHidSerialNumber();
            for (Int32 i = 0; i < controllerSerialNames.Count; i++)
            {
                controllers.Add(new HIDRF21xController(window, controllerSerialNames[i]));
            }

            return controllers;
        }



        /// <summary>
        /// List&lt;T&gt; is invariant, so the references are copied into a list typed by the base
        /// class.
        /// </summary>
        public static List<RFController> ToRFControllerList(List<HIDRF21xController> receivers)
        {
            List<RFController> result = new List<RFController>();
            foreach (HIDRF21xController receiver in receivers)
            {
                result.Add(receiver);
            }
            return result;
        }
    }

    public class HIDRF21xController: RFController
    {
        private RF21xDevice rf;
        private ElriTra window;
        private Thread threadWaitForInput;
        /// <summary>
        /// Offset added to student keypad ids; with an offset of 40, keypad 3 is reported as "43".
        /// </summary>
        private int additionalCountId;
        private System.Timers.Timer timer;

        public HIDRF21xController(ElriTra window, String port):base(port)
        {
            this.window = window;
            rf = new RF21xDevice();
            additionalCountId = 0;
        }
        /// <summary>
        /// Throws on null or empty input; otherwise "abc" becomes "Abc".
        /// </summary>
        private static string FirstCharToUpper(string input)
        {
            if (String.IsNullOrEmpty(input))
                throw new ArgumentException("ARGH!");
            return input.First().ToString().ToUpper() + input.Substring(1);
        }

        private void getMessage()
        {
            RF21xMessage msg = new RF21xMessage();
            // Runs until stopController aborts the thread, sleeping 10 ms whenever no message is
            // waiting. Callbacks run on this background thread, and message types other than
            // teacher or student are dropped.
            while (true)
            {
                if (rf.getMessage(msg))
                {
                    if (msg.messageType == rf21x.RF21X_MT_Teacher)
                        window.GetControllerInput("0", msg.data);
                    else if (msg.messageType == rf21x.RF21X_MT_Student)
                        window.GetControllerInput((msg.keypadId + additionalCountId).ToString(), msg.data);
                }
                else
                    Thread.Sleep(10);
            }
        }

        public override void SetAdditionalCountId(int count)
        {
            additionalCountId = count;
        }

        public override bool startController()
        {
            // The result reflects only the quiz start; the polling thread is started either way.
            bool started = rf.startQuiz(rf21x.RF21X_QT_Single);
            threadWaitForInput = new Thread(getMessage);
            threadWaitForInput.Start();
            return started;
        }

        public override bool startQuiz(QuizType type)
        {
            if (type == QuizType.Single) { return rf.startQuiz(rf21x.RF21X_QT_Single); }
            else if (type == QuizType.Rush) { return rf.startQuiz(rf21x.RF21X_QT_Rush, 1, 1); }
            else return false;
        }

        public override bool stopController()
        {
            // The null check covers a stop before any start.
            if (this.threadWaitForInput != null)
                this.threadWaitForInput.Abort();
            return rf.stopQuiz();
        }

        public override bool stopQuiz()
        {
            return rf.stopQuiz();
        }

        public override void stopQuizWithTimer(int milliseconds)
        {
            // Each call stops the earlier timer and creates a new one.
            stopTimer();
            this.timer = new System.Timers.Timer(milliseconds);
            // AutoReset is false, so Elapsed fires once, on a thread-pool thread.
            this.timer.Elapsed += new System.Timers.ElapsedEventHandler((s, e) =>
            {
                this.rf.stopQuiz();
            });

            this.timer.AutoReset = false;
            this.timer.Start();
        }

        public override void stopTimer()
        {
            if (this.timer != null)
            {
                this.timer.Stop();
                this.timer.Dispose();
            }
        }

        public override bool setID(int id)
        {
            return rf.setKeypadId(id);
        }

        public override bool connect(Int32 min, Int32 max, ReceiverType receiverType)
        {
            return connect(min, max, receiverType, rf21x.RF21X_DT_RF217);
        }

        public override bool connect(Int32 min, Int32 max, ReceiverType receiverType, Int32 receiverVersion)
        {
            // min and max are passed straight to rf.open; receiverVersion matters only for
            // Controllers.
            return rf.open((receiverType == ReceiverType.Controllers) ? receiverVersion : rf21x.RF21X_DT_RF215, "hid://" + port, min, max);
        }

        public override bool disconnect()
        {
            // Reports true whatever close does.
            rf.close();
            return true;
        }
    }
}
