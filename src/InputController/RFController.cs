/*
 * Defines the contract each receiver wrapper follows and keeps the port string it was built with.
 * Subclasses must supply the abstract members. If they don't override the rest, startQuiz and
 * stopQuiz return false, and the timer methods and Dispose do nothing.
 */
using System;

namespace TortaDor.InputController
{
    abstract public class RFController: IDisposable
    {
        public RFController(string port){
            this.port = port;
        }
        protected string port;

        public string getPort() { return port; }

        public abstract void SetAdditionalCountId(int count);

        public void Dispose()
        {
            
        }

        public abstract bool startController();

        public virtual bool startQuiz(QuizType type)
        {
            return false;
        }

        public abstract bool stopController();

        public virtual bool stopQuiz()
        {
            return false;
        }

        public  virtual void stopTimer()
        {
            
        }

        public virtual void stopQuizWithTimer(int milliseconds)
        {

        }

        public abstract bool setID(int id);

        public abstract bool connect(Int32 min, Int32 max, ReceiverType receiverType);

        public abstract bool connect(Int32 min, Int32 max, ReceiverType receiverType, Int32 receiverVersion);

        public abstract bool disconnect();
    }
}
