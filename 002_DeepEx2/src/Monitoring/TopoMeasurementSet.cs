/*
 * Holds one group of surveyed points and derives its time history from them. RegenerateTimeLine
 * turns each point with a parseable en-US timestamp into an event tagged with the point's name,
 * and takes the earliest event's point as InitialPosition. GetTimeline builds the timeline on
 * first use and caches it. The time queries map events back to points by name and report each
 * point's offset from InitialPosition.
 */
using DeepEx2.TimeEvents;
using ValriLix;
using ValriLix.Entities;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace DeepEx2.Monitoring
{
    public class TopoMeasurementSet
    {
        public string Tag;
        public string Notes;
        public List<sTopoPoint> Points = new List<sTopoPoint>();

        private TimeLine timeline;

        public int MyColor;
        public int MySymbol;
        public string Name;

        public sVector3 InitialPosition = sVector3.Zero();

        public List<String> TypeTags = new List<string>();

        public List<String> AlertTags = new List<string>();

        public bool ExcludeFromReport;
        public bool HasLongLat = false;
        public double Longitude;
        public double Latitude;

        public void RegenerateTimeLine()
        {

            TimeLine newTimeLine = new TimeLine()
            {
                Tag = Tag
            };

            foreach (sTopoPoint pt in Points)
            {
                List<ConstructionTimeEvent> newEvents = new List<ConstructionTimeEvent>();
                // Timestamps that fail to parse come back as DateTime.MinValue and are skipped, so
                // such points never appear in time queries and can't become the baseline.
                DateTime timeVal = TopoMonitoring.ConvertStringToDate(pt.TimeStamp, new CultureInfo("en-US"));
                if (timeVal != DateTime.MinValue)
                {
                    ConstructionTimeEvent evnt = new ConstructionTimeEvent()
                    {
                        Tag = pt.Name,
                        ObjectType = ObjectType.DISPLACEMENT_GENERIC,
                        TimeStamp = timeVal,
                        State = { IsActive = true, IsEnabled = true }
                    };
                    newEvents.Add(evnt);

                }

                // Each call re-sorts the whole event list by time, so after the loop the earliest
                // reading is first.
                newTimeLine.AddEventsList(newEvents);

            }

            //Assign initial node:
            ConstructionTimeEvent firstEvent = newTimeLine.GetFirstEvent();

            // With no parseable timestamps there is no first event, and InitialPosition keeps its
            // previous value, which is zero for a new set.
            if (firstEvent != null)
            {
                // Name lookup returns the first point with that name, so with duplicate names the
                // baseline is the earlier one in Points, not necessarily the one with the earliest
                // timestamp.
                sTopoPoint initialPnt = GetPointByName(firstEvent.Tag);

                if (initialPnt != null)
                {
                    InitialPosition = new sVector3(initialPnt);
                }
            }


            timeline = newTimeLine;
        }

        /// <summary>
        /// Point copy that adds the reading time and the offset from InitialPosition; the copy
        /// constructor leaves those two for callers to fill.
        /// </summary>
        public class sMonitoringPoint : sTopoPoint
        {
            public DateTime Time;
            public sVector3 Displacement;

            public sMonitoringPoint(sTopoPoint pnt)
            {
                x = pnt.x;
                y = pnt.y;
                z = pnt.z;

                Name = pnt.Name;

                pcode = pnt.pcode;
                isHT = pnt.isHT;
                isStation = pnt.isStation;

                TimeStamp = pnt.TimeStamp;
                Handle = pnt.Handle;
            }

            public sMonitoringPoint()
            {
            }
        }

        public List<sMonitoringPoint> GetMeasurmentsBetweenTime(DateTime startTime, DateTime endTime)
        {
            // Inclusive bounds, time order, inactive events included; each event is matched to the
            // first point with its name, and an event with no such point is dropped.
            List<ConstructionTimeEvent> readingEvents = GetTimeline().GetEventsBetweenTime(startTime, endTime, false);

            List<sMonitoringPoint> measurements = new List<sMonitoringPoint>();
            foreach (ConstructionTimeEvent evnt in readingEvents)
            {
                foreach (sTopoPoint pt in Points)
                {
                    if (pt.Name == evnt.Tag)
                    {
                        sMonitoringPoint measPt = new sMonitoringPoint(pt);
                        measPt.Time = evnt.TimeStamp;
                        measPt.Displacement = GetDisplacementVector(pt);
                        measurements.Add(measPt);
                        break;
                    }
                }
            }



            return measurements;
        }

        public sMonitoringPoint GetLastMeasurementBeforeTime(DateTime endTime)
        {
            ConstructionTimeEvent evt = GetTimeline().GetLastEventBeforeTime(endTime, false);

            if (evt != null)
            {
                foreach (sTopoPoint pt in Points)
                {
                    if (pt.Name == evt.Tag)
                    {
                        sMonitoringPoint measPt = new sMonitoringPoint(pt);
                        measPt.Time = evt.TimeStamp;
                        measPt.Displacement = GetDisplacementVector(pt);

                        return measPt;
                    }
                }
            }

            return null;
        }

        public sTopoPoint GetPointByName(string name)
        {
            foreach (sTopoPoint p in Points)
            {
                if (p.Name == name)
                {
                    return p;
                }
            }
            return null;
        }

        public TimeLine GetTimeline()
        {
            // Cached after the first build, so edits to Points show up only after
            // RegenerateTimeLine runs again.
            if (timeline == null)
                RegenerateTimeLine();

            return timeline;
        }

        public sVector3 GetDisplacementVector(sTopoPoint pt)
        {
            // Example: InitialPosition (0,0,10) and a point at (3,4,9.2) give (3,4,-0.8).
            return pt - InitialPosition;
        }

        public double GetHorizontalDisplacementMagnitude(sTopoPoint pt)
        {
            return ((sVector2)InitialPosition).DistanceToVector(pt);
        }

        public double GetVerticalDisplacement(sTopoPoint pt)
        {
            return pt.z - InitialPosition.z;
        }
    }
}
