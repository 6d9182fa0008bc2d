/*
 * Enumerates ten page formats, marked with a CanonicalTarget identifier.
 */
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Misc
{
    [CanonicalTarget("F53F60F0-E735-4606-B957-5F7B02B2E3D9")]
    public enum RPPageEnum { A3, A3R, A4, A4R, A5, A5R, Legal, Letter, LetterR, Tabloid }
}
