/*
 * Contract for objects that take part in relaying CMMEvents between one another.
 */
namespace TELVINO.ConTeSt.MtrlCalcBO
{
    public interface ICMMEventHandler
    {
        void HandleCMMEvent(CMMEvent e, ICMMEventHandler source);
    }
}
