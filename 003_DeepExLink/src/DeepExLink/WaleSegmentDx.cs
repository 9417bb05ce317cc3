using System;
using System.Linq;
using ValriLix;

namespace DeepExLink
{
    /// <summary>
    /// Wale segment placed by a start point and an azimuth. Dimension holds length in x, width in y
    /// and height in z.
    /// </summary>
    public class WaleSegmentDx : DeepExEntity
    {

        //Geometria
        public int Type;
        
        public string WaleSectionTag = "";//IL contenuto di questo segmento

        public double AngleStartHor = 0;
        public double AngleStartVer = 0;
        public double AngleEndHor = 0;
        public double AngleEndVer = 0;
        public double OffsetStart = 0;//Scarto distanza dal punto iniziale
        public double OffsetEnd = 0;//Scarto distanza dal punto finale
        public string ConnectionTagStart = "NONE";//tag dell'elemento di giunzione
        public string ConnectionTagEnd = "NONE";
        public string ConnectionTagWall = "NONE";
        public bool isRotated = false;
        public int ConnectionTypeStart = 0;//0 applica l'angolo allo start item, 1 applica l'angolo e l'extra lenght, 2 applica l'angolo e poi estende il segmentNone
        public int ConnectionTypeEnd = 0;
        public ComponentCollectionDx Components = new ComponentCollectionDx();
        public Vertex Dimension = new Vertex(1, 0.5, 10);

        //initialization from console

        public void SetupByNodesAndAzimuth(Vertex startPoint, double azimuth, double length, double height, double width)
        {
            // A new Vertex is built from the coordinates, so later changes to the caller's
            // startPoint do not move the segment.
            Transform.Position = new Vertex(startPoint.x, startPoint.y, startPoint.z);
            Transform.Rotation = new ObjectRotation(azimuth, 0, 0);

            // Axis order differs from the parameter order: length goes to x, width to y and height
            // to z.
            Dimension.x = length;
            Dimension.y = width;
            Dimension.z = height;

        }

        //Static and auxialliary methods

        public double GetExtraLengthStart()
        {
            // The extra length at the start is height times the tangent of the horizontal angle.
            // With Dimension.z 10 and 45 degrees it adds 10; at 0 degrees it adds nothing.
            return  Dimension.z * Math.Tan(Util.DegToRad(AngleStartHor));
        }
        public double GetExtraLengthEnd()
        {
            return Dimension.z * Math.Tan(Util.DegToRad(AngleEndHor));
        }

        /// <summary>
        /// Width across an angled cut is height over the cosine. For example, 10 at 60 degrees
        /// gives 20. The value grows without limit as the angle nears 90.
        /// </summary>
        public double GetAngledWidth(double angle)
        {
            return Dimension.z / Math.Cos(Util.DegToRad(angle));
        }
    }
}
