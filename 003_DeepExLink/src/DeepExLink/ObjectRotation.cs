/*
 * Three rotation values about x, y and z; Copy returns an independent instance, so changes to it
 * leave the source untouched.
 */
namespace DeepExLink
{
    public class ObjectRotation
    {
        public double x;
        public double y;
        public double z;

        public ObjectRotation() { }

        public ObjectRotation(double xRot, double yRot, double zRot)
        {
            x = xRot;
            y = yRot;
            z = zRot;
        }

        public ObjectRotation Copy()
        {
            return new ObjectRotation { x = this.x, y = this.y, z = this.z };
        }
    }
}
