/*
 * Converts points between a local frame and world coordinates: a local point is shifted by Origin,
 * turned in plan by an angle taken from Rotation and RotationType, then placed at Position. The
 * world-to-local method reverses the shift and uses the negated angle.
 */
using DeepExLink;
using ValriLix;

namespace DeepEx2
{
    public class Georeference
    {
        public const int ROTATION_TYPE_AZIMUTH = 0;
        public const int ROTATION_TYPE_ANGLE_FROM_X = 1;



        public sVector3 Position = sVector3.Zero();
        public sVector3 Origin = sVector3.Zero();

        /// <summary>
        /// Picks how Rotation is read: local-to-world turns by -Rotation for azimuth and by 90 -
        /// Rotation for an angle from X.
        /// </summary>
        public int RotationType = ROTATION_TYPE_AZIMUTH;
        public double Rotation;

        /// <summary>
        /// Example with azimuth type and Rotation 0: Origin (10,0), Position (100,200) and local
        /// (12,3) give delta (2,3), which stays unturned, so the world point is (102,203).
        /// </summary>
        public sVector3 TransformLocalCoordsToWorld(sVector3 ver)
        {
            sVector3 deltaPoint = ver - Origin;
            sVector3 rotatedDeltaPoint;

            if (RotationType == ROTATION_TYPE_AZIMUTH)
            {
                rotatedDeltaPoint = sVector3.RotateDeg2D(deltaPoint, -Rotation);
            }
            else
            {
                rotatedDeltaPoint = sVector3.RotateDeg2D(deltaPoint, 90 - Rotation);
            }

            return Position + rotatedDeltaPoint;
        }

        public sVector3 TransformWorldCoordsToLocal(sVector3 ver)
        {
            sVector3 deltaPoint = ver - Position;
            sVector3 rotatedDeltaPoint;

            if (RotationType == ROTATION_TYPE_AZIMUTH)
            {
                rotatedDeltaPoint = sVector3.RotateDeg2D(deltaPoint, Rotation);
            }
            else
            {
                rotatedDeltaPoint = sVector3.RotateDeg2D(deltaPoint, Rotation - 90);
            }

            return rotatedDeltaPoint + Origin;
        }
    }
}
