/*
 * Holds a light terrain mesh as public lists of vertices, triangles and integer types, and moves
 * it to and from XML with XmlSerializer, which writes the public fields. flipYZ and
 * normalizeTriangles change the loaded mesh in place. The export and the two imports report
 * failure by returning false or null instead of throwing. sMeshBuilding and sBuildingMeshTriangleL
 * form a similar container for building meshes, whose triangles carry extra per-triangle values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using DeepExLink;

namespace ValriLix.Dtm
{
    public class sDtmLite
    {
        public List<sDtmVertexL> vertexList = new List<sDtmVertexL>();
        public List<sDtmTriangleL> triangleList = new List<sDtmTriangleL>();
        public List<int> type = new List<int>();

        public sDtmLite()
        {
        }

        /// <summary>
        /// Swaps y and z on every vertex in place, so calling it twice restores the original
        /// coordinates.
        /// </summary>
        public void flipYZ()
        {
            foreach (sDtmVertexL v in vertexList)
            {
                double swap = v.z;
                v.z = v.y;
                v.y = swap;
            }
        }

        /// <summary>
        /// Asks each triangle to fix its own winding against the shared vertex list and returns how
        /// many reported a flip; if two of five triangles return true, the result is 2.
        /// </summary>
        public int normalizeTriangles(bool makeClockwise)
        {
            int triangleFlip = 0;
            foreach (sDtmTriangleL t in triangleList)
            {
                bool flip = t.fixDirection(makeClockwise, ref vertexList);
                if (flip)
                {
                    triangleFlip++;
                }
            }
            return triangleFlip;
        }

        /// <summary>
        /// Creates or overwrites the file (FileMode.Create) and returns false on any exception,
        /// such as a bad path or a serialization error.
        /// </summary>
        public bool exportToXML(string filename)
        {
            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(this.GetType());
                using (FileStream fs = new FileStream(filename, FileMode.Create))
                using (StreamWriter writer = new StreamWriter(fs))
                {
                    xmlSerializer.Serialize(writer, this);
                }
                return true;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Returns null when the file is missing, unreadable or not a serialized sDtmLite, so
        /// callers must check for null.
        /// </summary>
        public static sDtmLite importFromXML(string filename)
        {
            try
            {
                sDtmLite importedDtm = null;
                XmlSerializer reader = new XmlSerializer(typeof(sDtmLite));
                using (FileStream fs = new FileStream(filename, FileMode.Open))
                using (StreamReader sr = new StreamReader(fs))
                {
                    importedDtm = (sDtmLite)reader.Deserialize(sr);
                }
                return importedDtm;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Reads from the stream's current position. The StreamReader is not disposed here, so the
        /// stream stays open and the caller must close it. Any failure returns null.
        /// </summary>
        public static sDtmLite importFromXMLstream(Stream stream)
        {
            try
            {
                sDtmLite importedDtm = null;
                XmlSerializer reader = new XmlSerializer(typeof(sDtmLite));
                StreamReader sr = new StreamReader(stream);
                importedDtm = (sDtmLite)reader.Deserialize(sr);
                return importedDtm;
            }
            catch
            {
                return null;
            }
        }

    }

    public class sMeshBuilding
    {
        public List<sDtmVertexL> vertexList = new List<sDtmVertexL>();
        public List<sDtmVertexL> vertexGeoCoordList = new List<sDtmVertexL>();

        public List<sBuildingMeshTriangleL> triangleList = new List<sBuildingMeshTriangleL>();

        public sMeshBuilding()
        {

        }
    }

    public class sBuildingMeshTriangleL : sDtmTriangleL
    {
        public double H1, H2, H3;
        public double Q1, Q2, Q3;
        public double Color1, Color2, Color3;

        public sVector3 Normal;
        public int Type;

        public const int TYPE_WALL = 0;
        public const int TYPE_ELEMENT = 1;

        public sBuildingMeshTriangleL()
        {
        }
    }
}
