/*
 * Models one water bath by pairing a temperature log (Temp) with strength measurements (Fcc),
 * named by a definition's name and target temperature. The GetTeFccPoints family walks the
 * temperature points in time order as segments. For each segment it adds mp.Dte of the segment's
 * mean temperature and duration to a running te that starts at mp.Dte0. Each strength point's te
 * is then interpolated linearly inside the segment that contains its time. The variants differ
 * only in where results go and in what they also track: new points, points filled in place, a
 * cache of temperature nodes, or derivatives with respect to thetaref and kappa3. Valid checks
 * that the temperature log covers the strength times.
 */
using System;
using System.Collections.Generic;
using System.Linq;
// canonical
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MiscNum;
using TELVINO.ConTeSt.Problem;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Results;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
    [CanonicalTarget("4FADA35B-81FC-4669-B3DB-B3F9E1B0FD47", Scope.All)]
    public class WaterBath
    {
        /// <summary>
        /// Raw name from the definition; Name appends the target temperature, and IsADef compares
        /// against this raw value.
        /// </summary>
        private string nameString; // for serialization
        public string Name
        {
            // Goes through Xlator.XI; with the fallback format, name "B1" and 20.4 give
            // "B1(20°C)", since F0 rounds to whole degrees.
            get { return string.Format(Xlator.XI("fdff9890-88fb-4fd8-9c16-1be14e0aee4f", "{0}({1:F0}°C)"), nameString, TargetTemp); }
        }
        public double TargetTemp { get; private set; }
        public WaterBathTemp Temp { get; private set; }
        public WaterBathFcc Fcc { get; private set; }

        protected WaterBath(CanonicalTargetAttribute ct)
        {
        }
        public WaterBath(WaterBathDef def)
        {
            nameString = def.Name;
            TargetTemp = def.TargetTemp;
            Temp = new WaterBathTemp();
            Fcc = new WaterBathFcc();
        }
        /// <summary>
        /// Deep copy through the copy constructors of Temp and Fcc, so edits to the copy's rows
        /// leave the source bath unchanged.
        /// </summary>
        public WaterBath(WaterBath wb)
        {
            nameString = wb.nameString;
            TargetTemp = wb.TargetTemp;
            Temp = new WaterBathTemp(wb.Temp);
            Fcc = new WaterBathFcc(wb.Fcc);
        }
        /// <summary>
        /// Exact comparison: the name must match case-sensitively and TargetTemp must be the
        /// identical double.
        /// </summary>
        public bool IsADef(WaterBathDef def)
        {
            return nameString.Equals(def.Name) && TargetTemp == def.TargetTemp;
        }
        /// <summary>
        /// Appends one (te, strength) point per strength measurement to reslist. Temp must hold at
        /// least two points and Fcc at least one, because those indexes are read before the loop
        /// checks anything. Both lists are walked forward only. A strength time that falls before
        /// the current segment is never matched: the walk then runs to the end of Temp and stops,
        /// so that point and all later ones are left out.
        /// </summary>
        public void GetTeFccPoints(MatParam mp, List<PointDofD> reslist)
        {
            // for c compability : time(hrs) = x, te(C) = y
            // time(hrs) to te(C) : (te(C) - te0(C)) = te(TC,T(hrs))
            int fi = 0;
            double fcct = Fcc[fi].X;
            double fccfcc = Fcc[fi].Y;
            int ci = 0;
            double x1 = Temp[ci].X;
            double y1 = Temp[ci].Y;
            double y1t = mp.Dte0;
            ci++;
            double x2 = Temp[ci].X;
            double y2 = Temp[ci].Y;
            // te at the segment end: the running te plus mp.Dte for the mean temperature over the
            // segment's duration. Example: (0 h, 20) to (2 h, 30) gives y2t = Dte0 + Dte(25, 2).
            double y2t = y1t + mp.Dte((y2 + y1) / 2.0, x2 - x1);
            while (ci < Temp.Count && fi < Fcc.Count)
            {
                // Both bounds are inclusive, so a strength time that falls exactly on a
                // temperature node is taken from the earlier segment.
                if (x1 <= fcct && fcct <= x2)
                {
                    // Straight line through (x1, y1t) and (x2, y2t). Example: x1 0, x2 2, y1t 0,
                    // y2t 4, strength at 1.5 gives a 2, b 0 and te 3.
                    double a = (y2t - y1t) / (x2 - x1);
                    double b = y2t - a * x2;
                    reslist.Add(new PointDofD(a * fcct + b, fccfcc));
                    fi++;
                    // The segment is kept when a point is matched, so several strength times can
                    // fall in the same segment.
                    if (fi >= Fcc.Count)
                        break;
                    else
                    {
                        fcct = Fcc[fi].X;
                        fccfcc = Fcc[fi].Y;
                    }
                }
                else
                {
                    // The segment end becomes the new start, so te keeps accumulating across
                    // segments instead of restarting at Dte0.
                    x1 = x2;
                    y1 = y2;
                    y1t = y2t;
                    ci++;
                    if (ci >= Temp.Count)
                        break;
                    else
                    {
                        x2 = Temp[ci].X;
                        y2 = Temp[ci].Y;
                        y2t = y1t + mp.Dte((y2 + y1) / 2.0, x2 - x1);
                    }
                }
            }
        }
        /// <summary>
        /// Fills existing points in place instead of adding new ones. Each point's Index chooses
        /// the Fcc entry it stands for, so the points must be ordered by ascending strength time
        /// for the forward walk to reach them all. Points the walk never reaches keep their old
        /// Time, te and fcc.
        /// </summary>
        public void GetTeFccPoints(MatParam mp, List<AdaptMat.Point> points)
        {
            // for c compability : time(hrs) = x, te(C) = y
            // time(hrs) to te(C) : (te(C) - te0(C)) = te(TC,T(hrs))
            if (points.Count < 1)
                return;
            int fi = 0;
            double fcct = Fcc[points[fi].Index].X;
            double fccfcc = Fcc[points[fi].Index].Y;
            int ci = 0;
            double x1 = Temp[ci].X;
            double y1 = Temp[ci].Y;
            double y1t = mp.Dte0;
            ci++;
            double x2 = Temp[ci].X;
            double y2 = Temp[ci].Y;
            double y2t = y1t + mp.Dte((y2 + y1) / 2.0, x2 - x1);
            while (ci < Temp.Count && fi < points.Count)
            {
                if (x1 <= fcct && fcct <= x2)
                {
                    double a = (y2t - y1t) / (x2 - x1);
                    double b = y2t - a * x2;
                    // Time, te and fcc are written together so each point stays consistent with
                    // the strength entry its Index names.
                    points[fi].Time = fcct;
                    points[fi].te = a * fcct + b;
                    points[fi].fcc = fccfcc;
                    fi++;
                    if (fi >= points.Count)
                        break;
                    else
                    {
                        fcct = Fcc[points[fi].Index].X;
                        fccfcc = Fcc[points[fi].Index].Y;
                    }
                }
                else
                {
                    x1 = x2;
                    y1 = y2;
                    y1t = y2t;
                    ci++;
                    if (ci >= Temp.Count)
                        break;
                    else
                    {
                        x2 = Temp[ci].X;
                        y2 = Temp[ci].Y;
                        y2t = y1t + mp.Dte((y2 + y1) / 2.0, x2 - x1);
                    }
                }
            }
        }
        /// <summary>
        /// Same in-place walk as the AdaptMat overload, applied to AdaptRefFcc points; an empty
        /// list returns at once without touching Temp or Fcc.
        /// </summary>
        public void GetTeFccPoints(MatParam mp, List<AdaptRefFcc.Point> points)
        {
            // for c compability : time(hrs) = x, te(C) = y
            // time(hrs) to te(C) : (te(C) - te0(C)) = te(TC,T(hrs))
            if (points.Count < 1)
                return;
            int fi = 0;
            double fcct = Fcc[points[fi].Index].X;
            double fccfcc = Fcc[points[fi].Index].Y;
            int ci = 0;
            double x1 = Temp[ci].X;
            double y1 = Temp[ci].Y;
            double y1t = mp.Dte0;
            ci++;
            double x2 = Temp[ci].X;
            double y2 = Temp[ci].Y;
            double y2t = y1t + mp.Dte((y2 + y1) / 2.0, x2 - x1);
            while (ci < Temp.Count && fi < points.Count)
            {
                if (x1 <= fcct && fcct <= x2)
                {
                    double a = (y2t - y1t) / (x2 - x1);
                    double b = y2t - a * x2;
                    points[fi].Time = fcct;
                    points[fi].te = a * fcct + b;
                    points[fi].fcc = fccfcc;
                    fi++;
                    if (fi >= points.Count)
                        break;
                    else
                    {
                        fcct = Fcc[points[fi].Index].X;
                        fccfcc = Fcc[points[fi].Index].Y;
                    }
                }
                else
                {
                    x1 = x2;
                    y1 = y2;
                    y1t = y2t;
                    ci++;
                    if (ci >= Temp.Count)
                        break;
                    else
                    {
                        x2 = Temp[ci].X;
                        y2 = Temp[ci].Y;
                        y2t = y1t + mp.Dte((y2 + y1) / 2.0, x2 - x1);
                    }
                }
            }
        }
        /// <summary>
        /// Appends a new AdaptFccRed point for every strength entry. It also appends each visited
        /// temperature node to tecache as (time, temperature, te, 0.0). The loop ends once the last
        /// strength entry is placed, so tecache stops at the end of the segment that holds it, not
        /// at the end of the log. Fcc is indexed without an empty check.
        /// </summary>
        public void GetTeFccPointsAndTe(MatParam mp, List<AdaptFccRed.Point> points, List<Point3DofD> tecache)
        {
            // for c compability : time(hrs) = x, te(C) = y
            // time(hrs) to te(C) : (te(C) - te0(C)) = te(TC,T(hrs))
            int fi = 0;
            double fcct = Fcc[fi].X;
            double fccfcc = Fcc[fi].Y;
            int ci = 0;
            double x1 = Temp[ci].X;
            double y1 = Temp[ci].Y;
            double y1t = mp.Dte0;
            // The first node is cached with te equal to Dte0, matching the start of the
            // accumulation.
            tecache.Add(new Point3DofD(x1, y1, y1t, 0.0));
            ci++;
            double x2 = Temp[ci].X;
            double y2 = Temp[ci].Y;
            double y2t = y1t + mp.Dte((y2 + y1) / 2.0, x2 - x1);
            tecache.Add(new Point3DofD(x2, y2, y2t, 0.0));
            while (ci < Temp.Count && fi < Fcc.Count)
            {
                if (fi < Fcc.Count)
                {
                    if (x1 <= fcct && fcct <= x2)
                    {
                        double a = (y2t - y1t) / (x2 - x1);
                        double b = y2t - a * x2;
                        points.Add(new AdaptFccRed.Point(fcct, a * fcct + b, fccfcc));
                        fi++;
                        if (fi < Fcc.Count)
                        {
                            fcct = Fcc[fi].X;
                            fccfcc = Fcc[fi].Y;
                        }
                    }
                    else
                    {
                        x1 = x2;
                        y1 = y2;
                        y1t = y2t;
                        ci++;
                        if (ci >= Temp.Count)
                            break;
                        else
                        {
                            x2 = Temp[ci].X;
                            y2 = Temp[ci].Y;
                            y2t = y1t + mp.Dte((y2 + y1) / 2.0, x2 - x1);
                            // Every new segment end is cached as soon as its te is known, so
                            // tecache stays in time order.
                            tecache.Add(new Point3DofD(x2, y2, y2t, 0.0));
                        }
                    }
                }
                else
                {
                    x1 = x2;
                    y1 = y2;
                    y1t = y2t;
                    ci++;
                    if (ci >= Temp.Count)
                        break;
                    else
                    {
                        x2 = Temp[ci].X;
                        y2 = Temp[ci].Y;
                        y2t = y1t + mp.Dte((y2 + y1) / 2.0, x2 - x1);
                        tecache.Add(new Point3DofD(x2, y2, y2t, 0.0));
                    }
                }
            }
        }
        /// <summary>
        /// Like the AdaptMat overload of GetTeFccPoints, but it also accumulates, segment by
        /// segment, mp.DDteDThetaRef and mp.DDteDKappa3 next to te. It interpolates all three at
        /// each strength time, so every point gets te, dtedthetaref and dtedkappa3 from the same
        /// segment.
        /// </summary>
        public void GetDTeFccPoints(MatParam mp, List<AdaptMat.Point> points)
        {
            // for c compability : time(hrs) = x, te(C) = y
            // time(hrs) to te(C) : (te(C) - te0(C)) = te(TC,T(hrs))
            if (points.Count < 1)
                return;

            int fi = 0;
            double fcct = Fcc[points[fi].Index].X;
            double fccfcc = Fcc[points[fi].Index].Y;

            int ci = 0;
            double x1 = Temp[ci].X;
            double y1 = Temp[ci].Y;
            double y1t = mp.Dte0;
            // The derivative sums start at zero, while te starts at Dte0.
            double y1to = 0.0;
            double y1to3 = 0.0;
            ci++;
            double x2 = Temp[ci].X;
            double y2 = Temp[ci].Y;
            double y2t = y1t + mp.Dte((y2 + y1) / 2.0, x2 - x1);
            double y2to = y1to + mp.DDteDThetaRef((y2 + y1) / 2.0, x2 - x1);
            double y2to3 = y1to3 + mp.DDteDKappa3((y2 + y1) / 2.0, x2 - x1);

            while (ci < Temp.Count && fi < points.Count)
            {
                if (x1 <= fcct && fcct <= x2)
                {
                    // te
                    double a = (y2t - y1t) / (x2 - x1);
                    double b = y2t - a * x2;

                    points[fi].Time = fcct;
                    points[fi].te = a * fcct + b;

                    // d(te)/dthetaref
                    a = (y2to - y1to) / (x2 - x1);
                    b = y2to - a * x2;

                    points[fi].dtedthetaref = a * fcct + b;

                    // d(te)/dk3
                    a = (y2to3 - y1to3) / (x2 - x1);
                    b = y2to3 - a * x2;

                    points[fi].dtedkappa3 = a * fcct + b;

                    points[fi].fcc = fccfcc;
                    fi++;
                    if (fi >= points.Count)
                        break;
                    else
                    {
                        fcct = Fcc[points[fi].Index].X;
                        fccfcc = Fcc[points[fi].Index].Y;
                    }
                }
                else
                {
                    x1 = x2;
                    y1 = y2;
                    y1t = y2t;
                    // All three running sums must move forward together, or the derivatives would
                    // be read from a different segment than te.
                    y1to = y2to;
                    y1to3 = y2to3;

                    ci++;
                    if (ci >= Temp.Count)
                        break;
                    else
                    {
                        x2 = Temp[ci].X;
                        y2 = Temp[ci].Y;
                        y2t = y1t + mp.Dte((y2 + y1) / 2.0, x2 - x1);
                        y2to = y1to + mp.DDteDThetaRef((y2 + y1) / 2.0, x2 - x1);
                        y2to3 = y1to3 + mp.DDteDKappa3((y2 + y1) / 2.0, x2 - x1);
                    }
                }
            }
        }
        /// <summary>
        /// Builds a curve of time against fp.FccRef(te) with one entry per temperature node, using
        /// the same te accumulation as the point walks. Temp needs at least two points. The curve
        /// is sorted before it is returned.
        /// </summary>
        public LinearFuncOfDouble GetFccCurve(MatParam mp, FccParam fp)
        {
            LinearFuncOfDouble res = new LinearFuncOfDouble(true);
            // for c compability : time(hrs) = x, te(C) = y
            // time(hrs) to te(C) : (te(C) - te0(C)) = te(TC,T(hrs))
            int ci = 0;
            double x1 = Temp[ci].X;
            double y1 = Temp[ci].Y;
            double y1t = mp.Dte0;
            res.Append(x1, fp.FccRef(y1t));
            ci++;
            double x2 = Temp[ci].X;
            double y2 = Temp[ci].Y;
            double y2t = y1t + mp.Dte((y2 + y1) / 2.0, x2 - x1);
            res.Append(x2, fp.FccRef(y2t));
            // Each pass moves one segment forward and appends its end node; the break ends the
            // loop after the last node, since ci never stays below Count at the while test.
            while (ci < Temp.Count)
            {
                x1 = x2;
                y1 = y2;
                y1t = y2t;
                ci++;
                if (ci >= Temp.Count)
                    break;
                else
                {
                    x2 = Temp[ci].X;
                    y2 = Temp[ci].Y;
                    y2t = y1t + mp.Dte((y2 + y1) / 2.0, x2 - x1);
                    res.Append(x2, fp.FccRef(y2t));
                }
            }
            res.Sort();
            return res;
        }
        /// <summary>
        /// Returns false at the first failed check, so at most one message is added, and only when
        /// errlist is not null. Only the first and last strength times are compared against the
        /// ends of the temperature log, so strength times are taken to be in ascending order.
        /// </summary>
        public bool Valid(List<string> errlist)
        {
            if (Fcc.Count <= 0)
            {
                if (errlist != null)
                    errlist.Add(string.Format(Xlator.XI("db4e9076-4e9f-44fb-a2bc-12dc933ef38c", "Vattenbad {0}: 0 giltiga hållfasthetspunkter."), Name));
                return false;
            }
            if (Temp.Count <= 0)
            {
                if (errlist != null)
                    errlist.Add(string.Format(Xlator.XI("72388468-3a1f-45b5-b5c0-f5b9a7523bc0", "Vattenbad {0}: 0 giltiga temperaturpunkter."), Name));
                return false;
            }
            // A strength time before the first temperature point would lie outside every segment
            // the walk can reach.
            if (Fcc[0].X < Temp[0].X)
            {
                if (errlist != null)
                    errlist.Add(string.Format(Xlator.XI("1e377ce6-8296-453a-a8e8-3a25acb38913", "Vattenbad {0}: Första hållfastheten utanför temperaturtäckning."), Name));
                return false;
            }
            if (Fcc[Fcc.Count - 1].X > Temp[Temp.Count - 1].X)
            {
                if (errlist != null)
                    errlist.Add(string.Format(Xlator.XI("cd1b24a3-4e03-4f99-81fa-b088d051d8da", "Vattenbad {0}: Sista hållfastheten utanför temperaturtäckning."), Name));
                return false;
            }
            return true;
        }
    }
}
