/*
 * Example: what a host does with the project model, the terrain mesh and the monitoring readings.
 * Usage: DeepExExample.exe <coordinate file> <monitoring file>
 */
using System;
using System.IO;
using DeepEx2.Monitoring;
using DeepExLink;
using ValriLix;
using ValriLix.Dtm;

namespace DeepExExample
{
    static class Program
    {
        static int Main(string[] args)
        {
            // Exactly two paths are needed; any other count prints the usage line and ends with
            // exit code 1 before anything is read.
            if (args.Length != 2)
            {
                Console.WriteLine("Usage: DeepExExample.exe <coordinate file> <monitoring file>");
                return 1;
            }

            var project = new DeepExProject();
            SiteModelDx model = project.CurrentModel();
            // The points read from the coordinate file are added as a collection to the project's
            // current model, which the mesh below is built from.
            model.AddTopoPointCollection(FileIO.Import.ImportCoordFile(args[0]));

            var dtm = new sDtm();
            // Each step works on the result of the one before: points in, triangulation,
            // DisableBadTriangles, then the lite copy whose triangleList is counted.
            SiteModelDx.AddPointsToDtm(dtm, model.ActivePoints());
            dtm.Triangulate();
            dtm.DisableBadTriangles();
            sDtmLite mesh = dtm.generateDTMlite();
            Console.WriteLine("Active triangles: {0}", mesh.triangleList.Count);
            // The guard keeps an empty mesh from indexing triangleList[0]; with no triangles only
            // the count is printed.
            if (mesh.triangleList.Count > 0)
            {
                int first = mesh.triangleList[0].id;
                // The height is interpolated in the same triangle whose id gave the point, so
                // point and triangle always match.
                sDtmVertexL centroid = dtm.GetTriangleCentroid(first);
                Console.WriteLine("Height at the centroid of triangle {0} ({1:0.###}, {2:0.###}): {3:0.###}",
                    first, centroid.x, centroid.y, dtm.InterpolatePointElevationInTriangle(centroid.x, centroid.y, first));
            }

            // A fixed name in the temp folder means every run writes to the same file.
            string file = Path.Combine(Path.GetTempPath(), "DeepExExample.xml");
            project.ExportToXML(file);
            DeepExProject loaded = DeepExProject.ImportFromXML(file);
            // The loaded project has its dictionaries regenerated before its current model is
            // queried for the point count.
            loaded.RegenerateDictionaries();
            Console.WriteLine("Saved and loaded {0} with {1} points", file, loaded.CurrentModel().ActivePoints().Points.Count);

            var monitoring = new TopoMonitoring();
            monitoring.ImportFromRaw(FileIO.Import.ImportMonitoringCoordFile(args[1]));
            foreach (TopoMeasurementSet set in monitoring.Measurements)
            {
                // DateTime.MaxValue as the cut-off asks for the latest reading of each set; a null
                // result is reported as no dated reading instead of being dereferenced.
                var last = set.GetLastMeasurementBeforeTime(DateTime.MaxValue);
                if (last == null)
                    Console.WriteLine("{0}: no dated reading", set.Tag);
                else
                    Console.WriteLine("{0}: last reading {1} on {2:yyyy-MM-dd HH:mm}, displacement {3:0.####} {4:0.####} {5:0.####}",
                        set.Tag, last.Name, last.Time, last.Displacement.x, last.Displacement.y, last.Displacement.z);
            }
            // Zero tells the caller that every section ran.
            return 0;
        }
    }
}
