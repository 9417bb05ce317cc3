/*
 * Keeps monitoring data as a list of measurement sets and moves it to and from flat raw point
 * lists. ImportFromRaw groups raw points by MeasurementSet into new sets and sends unnamed ones to
 * a set tagged "Default". UpdateFromRaw merges points into sets matched by Tag, and GetAsRaw
 * flattens everything back. Both imports rebuild timelines afterwards so baselines reflect the new
 * points.
 */
using DeepEx2.TimeEvents;
using DeepExLink;
using ValriLix;
using ValriLix.Entities;
using static ValriLix.FileIO;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace DeepEx2.Monitoring
{
    public class TopoMonitoring
    {
        public string Name = "";
        public string Tag = "";
        public Georeference GeoRef = new Georeference();
        public string Description;

        public List<TopoMeasurementSet> Measurements = new List<TopoMeasurementSet>();

        

        public void ImportFromRaw(List<sMonitoringPointRaw> pointsRaw)
        {

            // The lookup is local, so sets already in Measurements are not reused: importing twice
            // appends a second set for each tag.
            Dictionary<string, TopoMeasurementSet> measurementSets = new Dictionary<string, TopoMeasurementSet>();

            // This key only indexes the dictionary; the set itself is tagged "Default", so a raw
            // set literally named Default becomes a separate set with the same Tag.
            const string DefaultMeasurementSetTag = "*DEFAULT_GROUP*";
            if (!measurementSets.ContainsKey(DefaultMeasurementSetTag))
            {
                measurementSets.Add(DefaultMeasurementSetTag, new TopoMeasurementSet() { Tag = "Default" });
            }

            foreach (sMonitoringPointRaw p in pointsRaw)
            {

                sTopoPoint pt = new sTopoPoint(p)
                {
                    Name = p.Name,
                    TimeStamp = p.TimeStamp,
                };
                                
                if (p.MeasurementSet == null)
                {
                    measurementSets[DefaultMeasurementSetTag].Points.Add(pt);
                }
                else if (p.MeasurementSet == "")
                {
                    measurementSets[DefaultMeasurementSetTag].Points.Add(pt);
                }
                else
                {
                    if (!measurementSets.ContainsKey(p.MeasurementSet))
                    {
                        TopoMeasurementSet newSet = new TopoMeasurementSet() { Tag = p.MeasurementSet };
                        measurementSets.Add(p.MeasurementSet, newSet);
                    }
                    measurementSets[p.MeasurementSet].Points.Add(pt);

                }


            }

            // The default set is dropped when every raw point named a set, so no empty set is
            // added.
            if (measurementSets[DefaultMeasurementSetTag].Points.Count == 0)
            {
                measurementSets.Remove(DefaultMeasurementSetTag);
            }

            foreach (TopoMeasurementSet set in measurementSets.Values)
            {
                set.RegenerateTimeLine();
                Measurements.Add(set);
            }
            

        }


        public void UpdateFromRaw(List<sMonitoringPointRaw> pointsRaw)
        {

            Dictionary<string, TopoMeasurementSet> measurementSets = new Dictionary<string, TopoMeasurementSet>();
            foreach (TopoMeasurementSet set in Measurements)
            {
                // Dictionary.Add throws ArgumentException if two sets share a Tag, as after two
                // ImportFromRaw calls.
                measurementSets.Add(set.Tag, set);
            }


            foreach (sMonitoringPointRaw p in pointsRaw)
            {

                sTopoPoint pt = new sTopoPoint(p)
                {
                    Name = p.Name,
                    TimeStamp = p.TimeStamp,
                };

                // Unlike the import, points with a null or empty MeasurementSet are added nowhere:
                // the null branch is empty and ends the pass, and the empty one skips ahead.
                if (p.MeasurementSet == null)
                {
                }
                else if (p.MeasurementSet == "")
                {
                    continue;
                }
                else
                {
                    if (!measurementSets.ContainsKey(p.MeasurementSet))
                    {
                        TopoMeasurementSet newSet = new TopoMeasurementSet() { Tag = p.MeasurementSet };

                        measurementSets.Add(p.MeasurementSet, newSet);
                        Measurements.Add(newSet);
                    }
                    // A name the set already holds gets the next free suffix, "P1-1", "P1-2", ...,
                    // as the file importer names repeats.
                    List<sTopoPoint> setPoints = measurementSets[p.MeasurementSet].Points;
                    // Example: with P1 and P1-1 present, a new P1 tries P1-1, which is taken, then
                    // P1-2, which is free; the suffix always goes on the raw name, so names never
                    // chain as P1-1-1.
                    for (int k = 1; setPoints.Exists(q => q.Name == pt.Name); k++)
                        pt.Name = p.Name + "-" + k;
                    setPoints.Add(pt);

                }


            }

            

            // Every set is rebuilt, not only the changed ones; a new point earlier than the old
            // first reading becomes the baseline.
            foreach (TopoMeasurementSet set in Measurements)
            {
                set.RegenerateTimeLine();
            }

        }

        

        /// <summary>
        /// Each point takes its set's Tag, so default-group points come back with MeasurementSet
        /// "Default" rather than empty, and a re-import files them under that explicit name.
        /// </summary>
        public List<sMonitoringPointRaw> GetAsRaw()
        {
            List<sMonitoringPointRaw> monitoringPointRaws = new List<sMonitoringPointRaw>();

            foreach (TopoMeasurementSet set in Measurements)
            {
                foreach (sTopoPoint pt in set.Points)
                {
                    sMonitoringPointRaw ptRaw = new sMonitoringPointRaw()
                    {
                        Name = pt.Name,
                        MeasurementSet = set.Tag,
                        TimeStamp = pt.TimeStamp,
                        x = pt.x,
                        y = pt.y,
                        z = pt.z,
                    };
                    monitoringPointRaws.Add(ptRaw);
                }
            }


            return monitoringPointRaws;
        }

        /// <summary>
        /// Returns DateTime.MinValue as a failure marker when parsing fails, including for a null
        /// string; callers treat that value as having no timestamp.
        /// </summary>
        public static DateTime ConvertStringToDate(string TimeStamp, CultureInfo cultureInfo)
        {
            
            if (DateTime.TryParse(TimeStamp, cultureInfo, DateTimeStyles.None, out DateTime result))
            {
                return result;
            }

            return DateTime.MinValue;

        }
    }
}
