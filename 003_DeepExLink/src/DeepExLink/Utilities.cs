/*
 * Static helpers for filtering a list by exact runtime type, normalising angles, building
 * zero-padded tags, and serialising to and from XML files, streams and strings with XmlSerializer.
 * The XML helpers build on one another. Cloning exports to a memory stream and reads it back, the
 * single-line export reads that stream and strips its line breaks, and the comparison serialises
 * both objects to strings. Several XML methods catch every exception and return false, null or
 * default(T), so a failure shows only in the return value.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;

namespace DeepExLink
{
    public class Utilities
    {
        /// <summary>
        /// Keeps only items whose runtime type is exactly T, so instances of classes derived from T
        /// are left out; the source order is preserved.
        /// </summary>
        public static List<T> GetSpecificTypesFromBaseList<T, B>(ref List<B> sourceList)
        {
            List<T> destinationList = new List<T>();

            foreach (B sh in sourceList)
            {
                Object obj = sh;

                if (obj.GetType() == typeof(T))
                {
                    T item = (T)obj;
                    destinationList.Add(item);

                }
            }

            return destinationList;
        }




        public class Calculations
        {

            public static double NormalizeAngle0to360(double ang)
            {
                // Adding 1800, which is five full turns, keeps moderately negative inputs positive
                // before the modulo. Examples: 370 gives 2170 % 360 = 10, and -90 gives 1710 % 360
                // = 270.
                double angout = ((ang + 1800) % 360);
                return angout;
            }

            public static double NormalizeAngleMinus180to180(double ang)
            {
                // Shifts by 1980 (1800 + 180) before the modulo and back by 180 after, giving a
                // result in [-180, 180). Example: 190 gives 2170 % 360 - 180 = -170.
                double angout = ((ang + 1980) % 360) - 180;
                return angout;
            }

            /// <summary>
            /// Signed turn from ang1 to ang2, in (-180, 180]. Example: 10 to 350 gives 340, which
            /// is above 180, so the result is -20; a difference of exactly ±180 returns 180.
            /// </summary>
            public static double AngleDifferenceDegMinus180to180(double ang1, double ang2)
            {
                double diff = ang2 - ang1;
                double angout = ((diff + 1800) % 360);

                if (angout <= 180)
                {
                    return angout;
                }
                else
                {
                    return angout - 360;
                }
            }
        }

        public class Tags
        {
            /// <summary>
            /// Example: prefix ST, index 7 and 3 digits give ST007 through the D3 format.
            /// </summary>
            public static string getTagForIndex(string prefix, int index, int digits)
            {

                string numberFormatString = "D" + digits.ToString();
                string tagOut = prefix + index.ToString(numberFormatString);
                return tagOut;
            }
        }

        public class XML
        {

            /// <summary>
            /// FileMode.Create replaces an existing file; any exception, including one for a type
            /// XmlSerializer cannot handle, gives false.
            /// </summary>
            public static bool ExportToXML(object objectToExport, string filename)
            {
                try
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(objectToExport.GetType());
                    using (System.IO.FileStream filestream = new System.IO.FileStream(filename, System.IO.FileMode.Create))
                    using (System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(filestream))
                    {
                        xmlSerializer.Serialize(streamWriter, objectToExport);
                    }

                    return true;

                }
                catch (Exception)
                {
                    return false;
                }
            }


            /// <summary>
            /// The stream is rewound to 0 and returned open, so the caller reads it from the start
            /// and is responsible for disposing it; any failure gives null.
            /// </summary>
            public static System.IO.Stream ExportToXMLstream(object objectToExport)
            {
                try
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(objectToExport.GetType());
                    System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
                    System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(memoryStream);

                    xmlSerializer.Serialize(streamWriter, objectToExport);
                    memoryStream.Position = 0;
                    return memoryStream;
                }
                catch (Exception)
                {
                    return null;
                }
            }


            /// <summary>
            /// The empty namespace pair stops XmlSerializer from writing its default xsi and xsd
            /// declarations, and omitDeclaration also drops the XML header, which
            /// CompareThroughSerialization relies on. Exceptions are not caught here.
            /// </summary>
            public static string ExportToXMLstring(object objectToExport, bool omitDeclaration)
            {
                using (var sw = new System.IO.StringWriter())
                {
                    XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                    ns.Add("", "");
                    XmlWriterSettings settings = new XmlWriterSettings();

                    if (omitDeclaration==true)
                    {
                        settings.OmitXmlDeclaration = true;
                    }


                    using (XmlWriter writer = XmlWriter.Create(sw, settings))
                    {
                        XmlSerializer xz = new XmlSerializer(objectToExport.GetType());
                        xz.Serialize(writer, objectToExport, ns);
                    }
                    return sw.ToString();
                }
            }


            /// <summary>
            /// A missing file and unreadable content both give default(T), so callers cannot tell
            /// the two cases apart.
            /// </summary>
            public static T ImportFromXML<T>(string filename)
            {
                try
                {
                    using (System.IO.FileStream filestream = new System.IO.FileStream(filename, System.IO.FileMode.Open))
                    {
                        return ImportFromXMLstream<T>(filestream);
                    }
                }
                catch
                {

                    return default(T);

                }
            }

            /// <summary>
            /// Reads from the stream's current position and leaves the stream open; any failure,
            /// including a null stream, gives default(T).
            /// </summary>
            public static T ImportFromXMLstream<T>(System.IO.Stream stream)
            {
                try
                {

                    T importedObject = default(T);

                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
                    System.IO.StreamReader streamReader = new System.IO.StreamReader(stream);
                    importedObject = (T)xmlSerializer.Deserialize(streamReader);


                    return importedObject;
                }
                catch
                {

                    return default(T);

                }
            }

            public static T ImportFromXMLString<T>(string xmlString)
            {
                var stream = GenerateStreamFromString(xmlString);
                return ImportFromXMLstream<T>(stream);

            }

            /// <summary>
            /// Flush moves the writer's buffered text into the memory stream before the rewind;
            /// without it the stream could be read back empty.
            /// </summary>
            public static System.IO.Stream GenerateStreamFromString(string s)
            {
                var stream = new System.IO.MemoryStream();
                var writer = new System.IO.StreamWriter(stream);
                writer.Write(s);
                writer.Flush();
                stream.Position = 0;
                return stream;
            }


            /// <summary>
            /// Null or empty input comes back unchanged. Otherwise the text is split on
            /// Environment.NewLine, and CR, LF and spaces are trimmed from both ends of each line.
            /// Every remaining line break and each Unicode line or paragraph separator is then
            /// removed. Example: "&lt;a&gt;", newline, "  &lt;b/&gt;", newline, "&lt;/a&gt;"
            /// becomes "&lt;a&gt;&lt;b/&gt;&lt;/a&gt;". Tabs are not trimmed.
            /// </summary>
            public static string RemoveLineEndingsAndTrim(string value)
            {
                if (string.IsNullOrEmpty(value))
                {
                    return value;
                }
                string lineSeparator = ((char)0x2028).ToString();

                string paragraphSeparator = ((char)0x2029).ToString();

                string value1= string.Join(Environment.NewLine, value.Split(new[] { Environment.NewLine }, StringSplitOptions.None).Select(l => l.Trim(new[] { '\r', '\n', ' ' })).ToArray());

                return value1.Replace("\r\n", string.Empty).Replace("\n", string.Empty).Replace("\r", string.Empty)
                    .Replace(lineSeparator, string.Empty)
                    .Replace(paragraphSeparator, string.Empty);
            }

            /// <summary>
            /// Returns null when ExportToXMLstream fails; otherwise the XML as a single line ending
            /// in CRLF.
            /// </summary>
            public static string ExportToSingleLineXmlString(object objectToExport)
            {
                System.IO.Stream xmlStream = ExportToXMLstream(objectToExport);

                if(xmlStream!=null)
                {

                    System.IO.StreamReader reader = new System.IO.StreamReader(xmlStream);
                    string text = reader.ReadToEnd();

                    string text_trim = RemoveLineEndingsAndTrim(text);

                    //Add EndOfLine at the end
                    text_trim = text_trim + "\r\n";

                    return text_trim;

                }
                else
                    return null;
            }

            /// <summary>
            /// A deep copy made through XML, so only the state XmlSerializer writes survives; a
            /// failed export passes null on, and the import turns that into default(T).
            /// </summary>
            public static T CloneThroughSerialization<T>(T objectToClone)
            {
                return ImportFromXMLstream<T>(ExportToXMLstream(objectToClone));
            }

            /// <summary>
            /// The objects count as equal when both serialise to the same text without the XML
            /// declaration, so members XmlSerializer skips are never compared.
            /// </summary>
            public static bool CompareThroughSerialization(object object1, object object2) 
            {

                string text1 = DeepExLink.Utilities.XML.ExportToXMLstring(object1, true);
                string text2 = DeepExLink.Utilities.XML.ExportToXMLstring(object2, true);

                if(text1==text2)
                {
                    return true;
                }
                else
                    return false;
            }


        }
    }
}
