/*
 * Tests a set of utility classes. It covers formatting and parsing of variable definitions,
 * piecewise functions over numbers and relative times, write protection through an owner, and
 * signed and encrypted capsules sent through serialization. MiscTestNote is the capsule payload,
 * and it is registered with the serial context that CapsuleContext builds. The capsule test writes
 * key pairs into the shared SecEncapsulator.Instance and sets its UsedSerialContext before every
 * write and every read. Owner's CanChange property is what the functions consult when a change is
 * attempted.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Misc.Security;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;
using Xunit;

namespace TELVINO.ConTeSt.Tests
{
  [CanonicalTarget("6A0F3C2E-9B1D-4E57-8C64-1F2A3B4C5D6E")]
  public class MiscTestNote : ICloneable
  {
    public string Text { get; set; }
    protected MiscTestNote(CanonicalTargetAttribute ct) { }
    public MiscTestNote(string text) { Text = text; }
    /// <summary>
    /// The clone is a new note that carries the same Text.
    /// </summary>
    public object Clone() { return new MiscTestNote(Text); }
  }

  /// <summary>
  /// xUnit runs tests in the same collection one at a time. This matters because the capsule test
  /// changes the shared SecEncapsulator.Instance.
  /// </summary>
  [Collection("MtrlCenter")]
  public class MiscTests
  {
    class Owner : IChangable
    {
      public bool CanChange { get; set; }
    }

    [Fact]
    public void VarDefFormatsParsesAndRefusesBadInput()
    {
      VarDefD t = VariableHandler.T;
      // 21.04 is shown with the variable's single decimal.
      Assert.Equal("21.0", t.Format(21.04));
      Assert.Equal("21.0 (°C)", t.FormatWithUnit(21.04));
      // A comma is read as the decimal point and the value is rounded to the shown decimals.
      Assert.Equal(21.5, t.ParseAndValidate(" 21,46 "));
      // Text that is not a number throws RecoverableException with a fixed message. A value
      // outside the limits throws with the Limits text as its message.
      Assert.Equal("Ogiltiga tecken", Assert.Throws<RecoverableException>(() => t.ParseAndValidate("21x")).Message);
      Assert.Equal(t.Limits, Assert.Throws<RecoverableException>(() => t.ParseAndValidate("250")).Message);
      double d = 5;
      // A value out of range makes Parse return false and leaves the ref argument at its old
      // value, 5.
      Assert.False(t.Parse("-150", ref d));
      Assert.Equal(5, d);
      // Imported dates are held to the time point's limits too.
      VarDefDT rt = VariableHandler.RealTimePoint;
      // Each parser reads its fields in a different order. Day-first "1-3" and month-first "3-1"
      // give the same day.
      Assert.Equal(new DateTime(2026, 3, 1, 12, 0, 0), rt.ParseAndValidateDDMMYYYY("1-3-2026 12:00"));
      Assert.Equal(new DateTime(2026, 3, 1), rt.ParseAndValidateMMDDYYYY("3-1-2026"));
      Assert.Equal(rt.Limits, Assert.Throws<RecoverableException>(() => rt.ParseAndValidateYYYYMMDD("1850-3-1")).Message);
      // The exponent variable keeps its unit and shows dec digits after the point.
      Assert.Equal("1.2000e+002 (1/K)", VariableHandler.AlfaH.FormatWithUnit(120));
    }

    [Fact]
    public void LinearFuncOfDoubleInterpolatesAndHoldsEndValues()
    {
      // The bool controls writability. With false, AddChange throws, as the protection test
      // expects.
      var f = new LinearFuncOfDouble(true);
      f.Append(4, 4);
      f.Append(0, 0);
      // The points are appended out of X order. Sort puts them in the order (0,0), (2,4), (4,4)
      // before the function is read.
      f.Append(2, 4);
      f.Sort();
      // 1 lies halfway between (0,0) and (2,4), so the interpolated value is 2.
      Assert.Equal(2, f[1], 9);
      // Outside the data range the end values hold: 0 below the first point and 4 above the last.
      Assert.Equal(0, f[-3], 9);
      Assert.Equal(4, f[9], 9);
      // The area is 4 for the triangle from 0 to 2 plus 8 for the flat part from 2 to 4, which
      // makes 12.
      Assert.Equal(12, f.Integrate(0, 4), 9);
      // AddChange keeps X order and replaces the value of an existing X.
      f.AddChange(3, 1);
      f.AddChange(2, 2);
      Assert.Equal(new double[] { 0, 2, 3, 4 }, f.Data.ConvertAll(p => p.X));
      // The points are now 0:0, 2:2, 3:1 and 4:4. 2.5 lies halfway between 2 and 1, which gives
      // 1.5.
      Assert.Equal(1.5, f[2.5], 9);
      // The base class is piecewise constant.
      var c = new ConstFuncOfDouble<bool>(true);
      c.AddChange(10, true);
      c.AddChange(0, false);
      // Each value holds from its own X up to the next point, so 9.9 still reads the false set at
      // 0.
      Assert.False(c[9.9]);
      Assert.True(c[10]);
    }

    [Fact]
    public void LinearFuncOfRRTInterpolatesOnRelativeHours()
    {
      var f = new LinearFuncOfRRT(true);
      // The points are added in reverse order. The zero-hour time (0,0,0,0) carries 10, and the
      // time (0,0,1,0) carries 34.
      f.AddChange(new RRTimeGO(0, 0, 1, 0), 34);
      f.AddChange(new RRTimeGO(0, 0, 0, 0), 10);
      // 12 hours is half of the 24-hour span, so the value is 10 + 24 * 0.5 = 22.
      Assert.Equal(22, f[new RRTimeGO(0, 0, 0, 12)], 9);
      Assert.Equal(34, f[new RRTimeGO(0, 0, 3, 0)], 9);
      // In the hour-based copy the X values are 0 and 24, which ties the third RRTimeGO argument
      // to 24 hours. h[6] = 10 + 24 * 6/24 = 16.
      LinearFuncOfDouble h = f.GetLinRelativeTimeBasedInHours();
      Assert.Equal(new double[] { 0, 24 }, h.Data.ConvertAll(p => p.X));
      Assert.Equal(16, h[6], 9);
      // The test expects the copy to hold its own time points. Moving the copy's second point
      // leaves the original at 24 hours.
      var copy = new LinearFuncOfRRT(f, null);
      copy.Data[1].X.SetRelative(0, 0, 2, 0);
      Assert.Equal(24, f.Data[1].X.RelTotalHours, 9);
    }

    [Fact]
    public void WriteProtectedFunctionsRefuseChanges()
    {
      Assert.Throws<ChangingWriteProtectedException>(() => new LinearFuncOfDouble(false).AddChange(1, 1));
      var owner = new Owner { CanChange = true };
      var f = new LinearFuncOfDouble(owner);
      f.AddChange(1, 1);
      // Protection is read from the owner when a change is made. Turning CanChange off after
      // construction therefore makes the next Append throw.
      owner.CanChange = false;
      Assert.Throws<ChangingWriteProtectedException>(() => f.Append(2, 2));
      Assert.Throws<ChangingWriteProtectedException>(() => new ConstFuncOfRRT<bool>(owner).AddChange(new RRTimeGO(), true));
      // A copy without owner may change again.
      new LinearFuncOfDouble(f, null).AddChange(2, 2);
    }

    static SerialContext CapsuleContext()
    {
      // The context registers the library's types through Init and then the test payload type.
      var sc = new SerialContext(new BasicXmlSerializer(), 5);
      TELVINO.ConTeSt.Misc.SerialContextInit.Init(sc);
      sc.RegisterAttributedObjectType(typeof(MiscTestNote));
      return sc;
    }

    static SecCapsule<MiscTestNote> Reread(SerialContext sc, SecCapsule<MiscTestNote> cap)
    {
      // Writes the capsule to memory and reads it back through the same context. The shared
      // encapsulator's context is set before the write and again before the read.
      var ms = new MemoryStream();
      SecEncapsulator.Instance.UsedSerialContext = sc;
      SerialWriter w = sc.CreateWriter(ms);
      w.WriteObject(cap);
      w.Close();
      SecEncapsulator.Instance.UsedSerialContext = sc;
      return (SecCapsule<MiscTestNote>)sc.CreateReader(new MemoryStream(ms.ToArray())).ReadObject();
    }

    [Fact]
    public void SecCapsuleIsSignedEncryptedAndCheckedOnRead()
    {
      SerialContext sc = CapsuleContext();
      string id = Guid.NewGuid().ToString();
      using RSA crypt = RSA.Create(2048), sign = RSA.Create(2048), other = RSA.Create(2048);
      SecEncapsulator se = SecEncapsulator.Instance;
      // ToXmlString(false) exports only the public key, and true adds the private key. Encryption
      // therefore gets the public half, decryption the private half, signing the private half of
      // the second pair, and the check its public half.
      se.KeysEncryption[id] = crypt.ToXmlString(false);
      se.KeysDecryption[id] = crypt.ToXmlString(true);
      se.KeysSigning[id] = sign.ToXmlString(true);
      se.KeysSignCtrl[id] = sign.ToXmlString(false);

      var cap = new SecCapsule<MiscTestNote>(new MiscTestNote("w/c 0.38"));
      SecEncapsulator.Instance.UsedSerialContext = sc;
      // The first argument is the encryption key id and the second the signing key id. Both point
      // at the entries just set.
      cap.CommitChangesBeforeSave(id, id);
      var read = Reread(sc, cap);
      Assert.True(read.IsSecure);
      Assert.True(read.IsValid);
      Assert.Equal("w/c 0.38", read.Obj.Text);

      // Signed only: the payload is readable as plain canonical data.
      cap.CommitChangesBeforeSave(null, id);
      // With a null encryption id the capsule is only signed.
      Assert.Equal("w/c 0.38", Reread(sc, cap).Obj.Text);

      // A signature checked with another key is refused and leaves no object.
      cap.CommitChangesBeforeSave(id, id);
      // The check key is replaced with the public key of a third pair, so the signature written
      // with the signing pair no longer verifies.
      se.KeysSignCtrl[id] = other.ToXmlString(false);
      var refused = Reread(sc, cap);
      Assert.False(refused.IsValid);
      Assert.False(refused.IsSecure);
    }
  }
}
