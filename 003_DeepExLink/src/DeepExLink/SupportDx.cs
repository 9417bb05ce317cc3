/*
 * Describes one support as a positioned, rotated element with a length, width and height, plus an
 * optional fixed length, end angles, end connections, plate tags and a component list. Its helpers
 * set the geometry from a start point and an azimuth, split the length into free and fixed parts
 * according to the support type, and derive the plan end point from the position, azimuth and
 * length.
 */
using System;
using System.Runtime.Remoting.Messaging;
using System.Xml.Serialization;
using ValriLix;

namespace DeepExLink
{
    public class SupportDx : DeepExEntity
    {
        public Vertex Dimension = new Vertex(5, 0.5, 0.2);
        public int Type = 0;
        public double Lfix = 0;

        public string BeamSectionTag = " ";

        public double AngleStartHor = 0;
        public double AngleStartVer = 0;
        public double AngleEndHor = 0;
        public double AngleEndVer = 0;



        public int ConnectionTypeStart = 0;

        public int ConnectionTypeEnd = 0;

        public string ConnectionTagStart = "FREE";
        public string ConnectionTagEnd = "FREE";
        public double ConnectionOffsetStart = 0.0;
        public double ConnectionOffsetEnd = 0.0;

        public bool isFlat = false;


        public bool isHydraulic = false;
        public string PlateTypeStartTag = " ";
        public string PlateTypeEndTag = " ";
        
        public ComponentCollectionDx Components = new ComponentCollectionDx();



        /// <summary>
        /// The azimuth goes into Rotation.x, the angle GetEndPoint later reads; length, width and
        /// height go into Dimension x, y and z in that order.
        /// </summary>
        public void SetupSupportByNodesAndAzimuth(Vertex startPoint, double azimuth, double length, double height, double width)
        {
            Transform.Position = new Vertex(startPoint.x, startPoint.y, startPoint.z);
            Transform.Rotation = new ObjectRotation(azimuth, 0, 0);
            Dimension.x = length;
            Dimension.y = width;
            Dimension.z = height;
        }


        /// <summary>
        /// For a tieback the free length is the total length minus Lfix. For any other type the
        /// whole length is returned.
        /// </summary>
        public double getLfree()
        {
            switch (Type)
            {
                case dxTypes.support.TIEBACK:
                    return Dimension.x - Lfix;

                default:
                    return Dimension.x;

            }
        }
        /// <summary>
        /// Returns Lfix only for tiebacks; every other type reports the whole length here as well,
        /// so getLfree plus getLfix equals Dimension.x only for a tieback.
        /// </summary>
        public double getLfix()
        {
            switch (Type)
            {
                case dxTypes.support.TIEBACK:
                    return Lfix;

                default:
                    return Dimension.x;

            }
        }


        /// <summary>
        /// Only x and y are projected, from the start position using Rotation.x in radians and
        /// Dimension.x; the end point keeps the start's z, so the vertical angles have no effect on
        /// it.
        /// </summary>
        public Vertex GetEndPoint()
        {
            double[] initPos = new double[]
                { Transform.Position.x
                , Transform.Position.y };

            double[] endPoint =
                    ValriLix.sMath.CoGo.ThemeliodesA(
                    initPos
                    , Util.DegToRad(Transform.Rotation.x)
                    , Dimension.x);

            Vertex endPointOut = new Vertex
                (
                    endPoint[0]
                    , endPoint[1]
                    , Transform.Position.z
                );

            return endPointOut;
        }


    }
}
