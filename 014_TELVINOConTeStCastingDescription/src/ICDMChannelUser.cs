using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.CastingDescription
{
    /// <summary>
    /// Anything that takes its values from a CDMeasurementChannel (a weather's air temperature, a
    /// boundary's surrounding temperature) and is kept in that channel's RefManager, so the
    /// channel knows whether it is used in the simulation.
    /// </summary>
    [CanonicalTarget("6E84C69F-7E49-4E6F-A073-19FD2F7EAB18")]
    public interface ICDMChannelUser
    {
    }
}
