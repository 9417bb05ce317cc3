/*
 * Wraps plain survey points as raw monitoring points for TopoMonitoring's importers, copying only
 * the coordinates and the name.
 */
using ValriLix;
using ValriLix.Entities;
using static ValriLix.FileIO;
using System.Collections.Generic;

namespace DeepEx2.Monitoring
{
    public static class Utils
    {
        /// <summary>
        /// TimeStamp and MeasurementSet are not set here, so the points carry no reading time or
        /// set name of their own.
        /// </summary>
        public static List<sMonitoringPointRaw> MeasurementsFromTopoPoints(List<sTopoPoint> topopoints)
        {
            List<sMonitoringPointRaw> result = new List<sMonitoringPointRaw>();

            foreach (sTopoPoint pt in topopoints)
            {
                sMonitoringPointRaw ptRaw = new sMonitoringPointRaw()
                {
                    x = pt.x,
                    y = pt.y,
                    z = pt.z,
                    Name = pt.Name
                };

                result.Add(ptRaw);
            }

            return result;
        }
    }

}
