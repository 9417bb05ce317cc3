/*
 * Tests for topographic monitoring. Raw readings are imported from a CSV file into measurement
 * sets grouped by tag, updated with more readings and written back to raw form. Each set is
 * queried by time for readings and displacements. The tests also cover date parsing with a
 * culture, georeference transforms, a construction timeline and the conversion of topo points into
 * raw readings. Imported() parses the data file again for each call, so no test sees another
 * test's updates. The file's contents, seen through the assertions, are three INC-1 readings, two
 * INC-2 readings (one with an unparsable time) and one reading in Default.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DeepEx2;
using DeepEx2.Monitoring;
using DeepEx2.TimeEvents;
using ValriLix;
using ValriLix.Entities;
using Xunit;
using static ValriLix.FileIO;

namespace ScientificComputing.Tests.DeepEx2
{
    public class MonitoringTests
    {
        /// <summary>
        /// Resolved from the test assembly's base directory, so the Data folder must be copied next
        /// to the built tests.
        /// </summary>
        static readonly string MonitoringFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "monitoring.csv");

        static TopoMonitoring Imported()
        {
            var monitoring = new TopoMonitoring();
            monitoring.ImportFromRaw(Import.ImportMonitoringCoordFile(MonitoringFile));
            return monitoring;
        }

        static TopoMeasurementSet Set(TopoMonitoring monitoring, string tag)
        {
            // Single fails the test both when no set and when more than one set has the tag.
            return monitoring.Measurements.Single(s => s.Tag == tag);
        }

        [Fact]
        public void ReadingsImportIntoMeasurementSets()
        {
            TopoMonitoring monitoring = Imported();
            // The tags are sorted before comparison, so only the set of groups is checked, not
            // their order.
            Assert.Equal(new[] { "Default", "INC-1", "INC-2" }, monitoring.Measurements.Select(s => s.Tag).OrderBy(t => t));
            TopoMeasurementSet inc1 = Set(monitoring, "INC-1");
            // Repeated names get counter suffixes; the earliest reading is the initial position.
            Assert.Equal(new[] { "P1", "P1-1", "P1-2" }, inc1.Points.Select(p => p.Name));
            Assert.Equal(1000.0, inc1.InitialPosition.x);
            Assert.Equal(100.0, inc1.InitialPosition.z);
            Assert.Equal("B1", Set(monitoring, "Default").Points.Single().Name);
        }

        [Fact]
        public void ReadingsWithoutASetGoToTheDefaultGroupWhichIsDroppedWhenEmpty()
        {
            var monitoring = new TopoMonitoring();
            monitoring.ImportFromRaw(new List<sMonitoringPointRaw>
            {
                new sMonitoringPointRaw { Name = "A", MeasurementSet = "S", TimeStamp = "2024-01-01" },
                new sMonitoringPointRaw { Name = "B", MeasurementSet = null, TimeStamp = "2024-01-02" },
            });
            // B has no set name and lands in Default, while A forms its own set S.
            Assert.Equal("B", Set(monitoring, "Default").Points.Single().Name);

            var named = new TopoMonitoring();
            named.ImportFromRaw(new List<sMonitoringPointRaw> { new sMonitoringPointRaw { Name = "A", MeasurementSet = "S" } });
            // When every reading names a set, no Default group is left in Measurements.
            Assert.Equal("S", named.Measurements.Single().Tag);
        }

        [Fact]
        public void NewReadingsUpdateTheSetsAndWriteBackOut()
        {
            TopoMonitoring monitoring = Imported();
            // P1-3 joins INC-1 and N1 creates a new set NEW. X carries an empty set name and is
            // expected to be absent from the raw export.
            monitoring.UpdateFromRaw(new List<sMonitoringPointRaw>
            {
                new sMonitoringPointRaw { Name = "P1-3", MeasurementSet = "INC-1", TimeStamp = "2024-02-20 08:00", x = 999, y = 2000, z = 100.5 },
                new sMonitoringPointRaw { Name = "N1", MeasurementSet = "NEW", TimeStamp = "2024-03-20 08:00" },
                new sMonitoringPointRaw { Name = "X", MeasurementSet = "", TimeStamp = "2024-03-20 08:00" },
            });
            TopoMeasurementSet inc1 = Set(monitoring, "INC-1");
            // INC-1 had three readings from the file; P1-3 makes four.
            Assert.Equal(4, inc1.Points.Count);
            // The new reading is now the earliest, so it becomes the initial position.
            Assert.Equal(999, inc1.InitialPosition.x);
            Assert.Single(Set(monitoring, "NEW").Points);

            List<sMonitoringPointRaw> raw = monitoring.GetAsRaw();
            // Three INC-1, two INC-2 and one Default reading from the file, plus P1-3 and N1, give
            // 8. X is not among them.
            Assert.Equal(8, raw.Count);
            sMonitoringPointRaw back = raw.Single(r => r.Name == "P1-1");
            Assert.Equal("INC-1", back.MeasurementSet);
            // Timestamps are written back in the form year-month-day hours:minutes.
            Assert.Equal("2024-03-01 08:00", back.TimeStamp);
            Assert.Equal(2000.0, back.y);
            Assert.DoesNotContain(raw, r => r.Name == "X");
        }

        [Fact]
        public void ARepeatedNameFromASecondFileGetsTheNextFreeSuffix()
        {
            TopoMonitoring monitoring = Imported();
            // INC-2 already holds P2 and P2-1, so this new reading named P2 is expected to come
            // back as P2-2.
            monitoring.UpdateFromRaw(new List<sMonitoringPointRaw>
            {
                new sMonitoringPointRaw { Name = "P2", MeasurementSet = "INC-2", TimeStamp = "2024-03-20 09:00", x = 1050.04, y = 2000, z = 101 },
            });
            TopoMeasurementSet inc2 = Set(monitoring, "INC-2");
            Assert.Equal(new[] { "P2", "P2-1", "P2-2" }, inc2.Points.Select(p => p.Name));
            // A cutoff in 2025 lies after every reading, so the newest reading is returned.
            TopoMeasurementSet.sMonitoringPoint last = inc2.GetLastMeasurementBeforeTime(new DateTime(2025, 1, 1));
            Assert.Equal(new DateTime(2024, 3, 20, 9, 0, 0), last.Time);
            // The reading has x = 1050.04, and the expected displacement is 0.04.
            Assert.Equal(0.04, last.Displacement.x, 9);
        }

        [Fact]
        public void SetHistoryGivesReadingsAndDisplacements()
        {
            TopoMeasurementSet inc1 = Set(Imported(), "INC-1");
            // P1-1 was taken at 2024-03-01 08:00, before the window opens, so only P1-2 and P1
            // remain. They are returned oldest first.
            List<TopoMeasurementSet.sMonitoringPoint> march = inc1.GetMeasurmentsBetweenTime(new DateTime(2024, 3, 2), new DateTime(2024, 3, 31));
            Assert.Equal(new[] { "P1-2", "P1" }, march.Select(m => m.Name));
            Assert.Equal(new DateTime(2024, 3, 15, 8, 0, 0), march[1].Time);
            Assert.Equal(0.025, march[1].Displacement.x, 9);
            Assert.Equal(-0.03, march[1].Displacement.z, 9);

            TopoMeasurementSet.sMonitoringPoint last = inc1.GetLastMeasurementBeforeTime(new DateTime(2024, 3, 10));
            Assert.Equal("P1-2", last.Name);
            // No INC-1 reading precedes 1 January 2024, so the result is null rather than a
            // default reading.
            Assert.Null(inc1.GetLastMeasurementBeforeTime(new DateTime(2024, 1, 1)));

            sTopoPoint p1 = inc1.GetPointByName("P1");
            // Horizontal magnitude is the planar length of the displacement: sqrt(0.025² + 0.01²)
            // ≈ 0.0269. The vertical displacement is the z part alone, -0.03.
            Assert.Equal(Math.Sqrt(0.025 * 0.025 + 0.01 * 0.01), inc1.GetHorizontalDisplacementMagnitude(p1), 9);
            Assert.Equal(-0.03, inc1.GetVerticalDisplacement(p1), 9);
        }

        [Fact]
        public void AnUnparsableTimeStampLeavesTheReadingOutOfTheTimeline()
        {
            TopoMeasurementSet inc2 = Set(Imported(), "INC-2");
            Assert.Equal(2, inc2.Points.Count);
            // Both readings stay in Points, but only the one with a parsable time becomes a
            // timeline event, and its tag is the reading's name.
            Assert.Equal(new[] { "P2" }, inc2.GetTimeline().TimeEvents.Select(e => e.Tag));
            // Text that cannot be parsed yields DateTime.MinValue instead of throwing, even with a
            // null culture.
            Assert.Equal(DateTime.MinValue, TopoMonitoring.ConvertStringToDate("not measured", null));
            Assert.Equal(new DateTime(2024, 3, 4), TopoMonitoring.ConvertStringToDate("03/04/2024", new System.Globalization.CultureInfo("en-US")));
            // The culture decides the field order: en-US reads month first (4 March) and de-DE
            // reads day first (3 April).
            Assert.Equal(new DateTime(2024, 4, 3), TopoMonitoring.ConvertStringToDate("03/04/2024", new System.Globalization.CultureInfo("de-DE")));
        }

        [Fact]
        public void GeoreferenceMapsLocalToWorldAndBack()
        {
            var azimuth = new Georeference { Position = new sVector3(1000, 2000, 50), Origin = new sVector3(10, 0, 0), Rotation = 90 };
            // The local y axis points along the azimuth.
            sVector3 world = azimuth.TransformLocalCoordsToWorld(new sVector3(10, 5, 2));
            // Expected values: subtracting Origin leaves local (0, 5, 2). With the local y axis on
            // azimuth 90, the 5 goes east from Position, giving (1005, 2000, 52).
            Assert.Equal(1005, world.x, 9);
            Assert.Equal(2000, world.y, 9);
            Assert.Equal(52, world.z, 9);
            // The inverse transform is expected to restore the local input, Origin included.
            sVector3 local = azimuth.TransformWorldCoordsToLocal(world);
            Assert.Equal(10, local.x, 9);
            Assert.Equal(5, local.y, 9);

            var fromX = new Georeference { RotationType = Georeference.ROTATION_TYPE_ANGLE_FROM_X, Rotation = 30 };
            sVector3 turned = fromX.TransformLocalCoordsToWorld(new sVector3(1, 0, 0));
            // For Rotation 30 with this rotation type, the local x unit vector is expected to land
            // at (cos 60°, sin 60°).
            Assert.Equal(Math.Cos(Math.PI / 3), turned.x, 9);
            Assert.Equal(Math.Sin(Math.PI / 3), turned.y, 9);
            sVector3 again = fromX.TransformWorldCoordsToLocal(turned);
            Assert.Equal(1, again.x, 9);
            Assert.Equal(0, again.y, 9);
        }

        static ConstructionTimeEvent Event(string tag, string reference, int day)
        {
            // Only the day-3 event is inactive, which lets the active-only filters below tell
            // their results apart.
            return new ConstructionTimeEvent { Tag = tag, ObjectReference = reference, TimeStamp = new DateTime(2024, 5, day), State = { IsActive = day != 3 } };
        }

        [Fact]
        public void TimeLineKeepsEventsInOrderAndSelectsThem()
        {
            var timeLine = new TimeLine();
            // An empty timeline returns null rather than throwing.
            Assert.Null(timeLine.GetFirstEvent());
            timeLine.AddEvent(Event("C", "WALL", 5));
            timeLine.AddEventsList(new List<ConstructionTimeEvent> { Event("A", "WALL", 1), Event("B", "PROP", 3), Event("D", "ANCHOR", 7) });
            // Events are kept in time order whatever order they were added in.
            Assert.Equal(new[] { "A", "B", "C", "D" }, timeLine.TimeEvents.Select(e => e.Tag));
            Assert.Equal("A", timeLine.GetFirstEvent().Tag);
            Assert.Equal("D", timeLine.GetLastEvent().Tag);

            DateTime from = new DateTime(2024, 5, 3), to = new DateTime(2024, 5, 7);
            // Both window ends are inclusive: B on 3 May and D on 7 May are both returned.
            Assert.Equal(new[] { "B", "C", "D" }, timeLine.GetEventsBetweenTime(from, to, false).Select(e => e.Tag));
            // With active-only set, the inactive B drops out.
            Assert.Equal(new[] { "C", "D" }, timeLine.GetEventsBetweenTime(from, to, true).Select(e => e.Tag));
            Assert.Equal("B", timeLine.GetLastEventBeforeTime(new DateTime(2024, 5, 4), false).Tag);
            // B is the latest event before 4 May, but it is inactive, so the active-only query
            // falls back to A.
            Assert.Equal("A", timeLine.GetLastEventBeforeTime(new DateTime(2024, 5, 4), true).Tag);
            // A is also on WALL but lies before the window, so only C matches.
            Assert.Equal(new[] { "C" }, timeLine.GetEventsByObject(from, to, "WALL").Select(e => e.Tag));
            Assert.Equal(new[] { "B", "D" }, timeLine.GetEventsByObjectList(from, to, new List<string> { "PROP", "ANCHOR" }).Select(e => e.Tag));
        }

        [Fact]
        public void MeasurementsFromTopoPointsCopiesNamesAndCoordinates()
        {
            List<sMonitoringPointRaw> raw = Utils.MeasurementsFromTopoPoints(new List<sTopoPoint> { new sTopoPoint { Name = "Q", x = 1, y = 2, z = 3 } });
            Assert.Equal("Q", raw.Single().Name);
            Assert.Equal(3, raw.Single().z);
            // Only name and coordinates are copied; the set name stays null.
            Assert.Null(raw.Single().MeasurementSet);
        }
    }
}
