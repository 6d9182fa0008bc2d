/*
 * Carries one progress update, a message and a completed fraction, both set once by the
 * constructor.
 */
namespace TELVINO.ConTeSt.GeneralComputation
{
    public class GCProgressReport
    {
        public string Msg { get; private set; }

        // From 0 to 1
        public double Done { get; private set; }

        public GCProgressReport(double done, string txt)
        {
            this.Done = done;
            this.Msg = txt;
        }
    }
}
