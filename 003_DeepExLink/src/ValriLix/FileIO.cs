/*
 * Reads point lists from delimited text files into coordinate objects, one point per line. Each
 * importer reads a StreamReader to its end and splits each line into a fixed-size field array. It
 * then trims quotes and commas from each field and parses coordinates with the invariant culture,
 * so '.' is the decimal separator whatever the locale. The topographic reader flags station points
 * by name. The monitoring reader keeps set and timestamp as text and renames repeated names.
 */
using System;
using System.Collections.Generic;
using ValriLix.Entities;
using System.IO;
using System.Globalization;

namespace ValriLix
{
    public static class FileIO
    {
        /// <summary>
        /// Adds name, measurement set and timestamp, all kept as raw text, to the inherited x, y,
        /// z.
        /// </summary>
        public class sMonitoringPointRaw:sVector3
        {
            public string Name { get; set; }
            public string MeasurementSet { get; set; }
            public string TimeStamp { get; set; }

            public sMonitoringPointRaw() { }
        }


        public static class Import
        {
            public static List<sTopoPoint> ImportCoordFile(string fname)
            {
                StreamReader sr = new StreamReader(fname);

                string linenext;

                List<sTopoPoint> Datapoints = new List<sTopoPoint>();

                // Reused for every line and reset to "" before each copy, so a short line cannot
                // inherit fields from the previous one.
                string[] elements = new string[5];

                while (!sr.EndOfStream)
                {
                    linenext = sr.ReadLine();
                    string[] tempString = linenext.Split(",".ToCharArray());
                    // Comma is tried first, then tab; only when neither splits the line does the
                    // whitespace path run.
                    if (tempString.Length == 1) { tempString = linenext.Split('\t'); }
                    int indx;

                    if (tempString.Length == 1)
                    {
                        string[] tempString2 = new string[5];

                        // Repeated spaces give empty tokens, which are skipped. The first five
                        // tokens fill the slots and later ones join the fifth with a space, so "P1
                        // 10 20 30 kerb edge" gives code "kerb edge". Unfilled slots stay null and
                        // become "" below.
                        string[] stemp = linenext.Split(' ');
                        int count = 0;
                        for (int si = 0; si < stemp.Length; si++)
                        {
                            if (stemp[si] != "")
                            {
                                if (count < 5)
                                {
                                    tempString2[count] = stemp[si];
                                    count++;
                                }
                                else
                                {
                                    tempString2[4] = tempString2[4] + " " + stemp[si];
                                }
                            }
                        }
                        tempString = tempString2;
                    }

                    if (tempString.GetUpperBound(0) > 4) { indx = 4; }
                    else { indx = tempString.GetUpperBound(0); }
                    for (int i = 0; i <= 4; i++)
                    {
                        elements[i] = "";
                    }


                    for (int i = 0; i <= indx; i++)
                    {
                        if (tempString[i] != null)
                        {
                            // Trim only strips leading and trailing commas and double quotes, so
                            // "P1" in quotes becomes P1.
                            elements[i] = tempString[i].Trim(",\"".ToCharArray());
                        }
                        else
                        {
                            elements[i] = "";
                        }
                    }
                    sTopoPoint tp = new sTopoPoint();
                    tp.Name = elements[0];
                    tp.x = Convert.ToDouble(elements[1], CultureInfo.InvariantCulture);
                    tp.y = Convert.ToDouble(elements[2], CultureInfo.InvariantCulture);
                    tp.z = Convert.ToDouble(elements[3], CultureInfo.InvariantCulture);
                    tp.isHT = true;
                    tp.pcode = elements[4];

                    // The name must be non-empty here. The test is case-sensitive, so "S12" is a
                    // station and "s12" is not.
                    string firstSymbol = tp.Name.Substring(0, 1);
                    if (firstSymbol == "S" || firstSymbol == "T") { tp.isStation = true; }

                    Datapoints.Add(tp);

                }

                sr.Close();
                return Datapoints;
            }

            public static List<sMonitoringPointRaw> ImportMonitoringCoordFile(string fname)
            {
                StreamReader sr = new StreamReader(fname);

                Dictionary<string, int> PointIndices = new Dictionary<string, int>();

                string line;

                List<sMonitoringPointRaw> Datapoints = new List<sMonitoringPointRaw>();

                string[] elements = new string[7];

                while (!sr.EndOfStream)
                {
                    line = sr.ReadLine();
                    string[] tempString = line.Split(",".ToCharArray());

                    if (tempString.Length < 6) // some files seem to use semicolon as separtor
                    {
                        tempString = line.Split(";".ToCharArray());
                    }

                    int indx;
                    // Only the first seven fields are copied, and the semicolon split is kept even
                    // if it also gives fewer than six.
                    if (tempString.GetUpperBound(0) > 6) { indx = 6; }
                    else { indx = tempString.GetUpperBound(0); }

                    for (int i = 0; i <= 6; i++)
                    {
                        elements[i] = "";
                    }

                    for (int i = 0; i <= indx; i++)
                    {
                        if (tempString[i] != null)
                        {
                            elements[i] = tempString[i].Trim(",\"".ToCharArray());
                        }
                        else
                        {
                            elements[i] = "";
                        }
                    }
                    sMonitoringPointRaw currentPoint = new sMonitoringPointRaw();
                    // Counts occurrences per base name: three rows named A become A, A-1 and A-2.
                    if (PointIndices.ContainsKey(elements[0]))
                    {
                        currentPoint.Name = elements[0] + "-" + PointIndices[elements[0]].ToString();
                        PointIndices[elements[0]] += 1;
                    }
                    else
                    {
                        currentPoint.Name = elements[0];
                        PointIndices.Add(elements[0], 1);
                    }

                    currentPoint.x = Convert.ToDouble(elements[1], CultureInfo.InvariantCulture);
                    currentPoint.y = Convert.ToDouble(elements[2], CultureInfo.InvariantCulture);
                    currentPoint.z = Convert.ToDouble(elements[3], CultureInfo.InvariantCulture);
                    currentPoint.MeasurementSet = elements[4];
                    // Measurement set and timestamp are stored unparsed.
                    currentPoint.TimeStamp = elements[5];

                    Datapoints.Add(currentPoint);
                }
                sr.Close();
                return Datapoints;
            }
        }


    }
}
