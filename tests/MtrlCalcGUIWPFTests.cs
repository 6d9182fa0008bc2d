/*
 * Checks three pieces of the material-calculation screens as plain objects. ImportDescr is checked
 * for its block-count rule and for equality between descriptions. RelTimeUnit.UnitList is checked
 * for its factors to seconds. CreepForceRowProxy.IsPartOfForceAve is checked for rows just before,
 * inside and just after a loaded sample's force window. The creep test builds a mechanical mix
 * from a structure holding one creep age definition and takes the first loaded sample of its first
 * age to set that window on.
 */
using System;
using System.Linq;
using TELVINO.ConTeSt.MtrlCalcBO;
using TELVINO.ConTeSt.MtrlCalcGUIWPF;
using Xunit;

namespace TELVINO.ConTeSt.Tests
{
    // What the material-calculation screens compute without WPF types: the import dialog's rule for
    // how many blocks a measurement may have, its relative time units, and the force grid's mark for
    // the rows inside the force averaging window.
    public class MtrlCalcGUIWPFTests
    {
        /// <summary>
        /// Each row gives the kind, the count passed to ImportDescr, the number of blocks found and
        /// the expected answer: Limited with 3 accepts 0 and 3 but not 4, and OneOrMore refuses 0
        /// but accepts 5.
        /// </summary>
        [Theory]
        [InlineData(ImportDescr.IDType.One, 1, 1, true)]
        [InlineData(ImportDescr.IDType.One, 1, 2, false)]
        [InlineData(ImportDescr.IDType.Many, 1, 0, true)]
        [InlineData(ImportDescr.IDType.Many, 1, 9, true)]
        [InlineData(ImportDescr.IDType.Limited, 3, 0, true)]
        [InlineData(ImportDescr.IDType.Limited, 3, 3, true)]
        [InlineData(ImportDescr.IDType.Limited, 3, 4, false)]
        [InlineData(ImportDescr.IDType.ExactNumber, 2, 2, true)]
        [InlineData(ImportDescr.IDType.ExactNumber, 2, 1, false)]
        [InlineData(ImportDescr.IDType.OneOrMore, 1, 0, false)]
        [InlineData(ImportDescr.IDType.OneOrMore, 1, 5, true)]
        public void ImportBlockCountFollowsTheKind(ImportDescr.IDType kind, int count, int found, bool ok)
        {
            Assert.Equal(ok, new ImportDescr("Kraft", kind, count).IsNumberOk(found));
        }

        [Fact]
        public void ImportDescriptionsAreTheSameByName()
        {
            // The kinds and counts differ but the names match, and the two descriptions are equal;
            // the next line shows that another name with the same kind is not.
            Assert.Equal(new ImportDescr("Position", ImportDescr.IDType.One), new ImportDescr("Position", ImportDescr.IDType.Many, 4));
            Assert.NotEqual(new ImportDescr("Position", ImportDescr.IDType.One), new ImportDescr("Kraft", ImportDescr.IDType.One));
        }

        // The import turns a relative time into a point in time as start + value * factor seconds.
        [Fact]
        public void RelativeTimeUnitsGiveSeconds()
        {
            // The factors are read in list order, so index 3 is the entry whose factor is 86400.
            Assert.Equal(new[] { 1.0, 60.0, 3600.0, 86400.0 }, RelTimeUnit.UnitList.Select(u => u.MulFactorToSec));
            DateTime start = new DateTime(2020, 1, 1);
            // 1.5 units of that entry are 1.5 * 86400 = 129600 s, which is the same instant as 36
            // hours after start.
            Assert.Equal(start.AddHours(36), start.AddSeconds(1.5 * RelTimeUnit.UnitList[3].MulFactorToSec));
            Assert.Equal(RelTimeUnit.UnitList[2].Name, RelTimeUnit.UnitList[2].ToString());
        }

        [Fact]
        public void ForceRowsAtBothEndsOfTheAveragingWindowCount()
        {
            var str = new ConcreteMixMechStruct(new ConcreteMixStruct());
            // The default age definitions are cleared so that the structure holds exactly one,
            // built from this definition.
            str.ListCreepAgeDefs.Clear();
            str.ListCreepAgeDefs.Add(new CreepAgeDef("", 7, 1, 0, false));
            CreepLoadedSample ls = new ConcreteMixMech(str, "g").ACreep.ListAges[0].LoadedSampleList[0];
            DateTime t0 = new DateTime(2020, 1, 8, 10, 0, 0);
            ls.ForceAveStartTime = t0;
            ls.ForceAveStopTime = t0.AddMinutes(10);
            // Each call wraps a one-value row at t0 plus the given minutes. The window runs from
            // t0 to t0 + 10 min with both ends counted, so 0, 5 and 10 are inside while -0.5 and
            // 10.5 are not.
            bool InWindow(double minutes) =>
                new CreepForceRowProxy(ls, new DoubleValueRow(t0.AddMinutes(minutes), new[] { 50.0 })).IsPartOfForceAve;
            Assert.False(InWindow(-0.5));
            Assert.True(InWindow(0));
            Assert.True(InWindow(5));
            Assert.True(InWindow(10));
            Assert.False(InWindow(10.5));
        }
    }
}
