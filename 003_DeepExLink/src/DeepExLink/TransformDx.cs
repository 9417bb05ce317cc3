/*
 * Position, rotation and scale, with scale defaulting to 1; Copy clones all three, so the copy
 * shares no objects.
 */
namespace DeepExLink
{
    public class TransformDx
    {
        public Vertex Position = new Vertex();
        public ObjectRotation Rotation = new ObjectRotation();
        public Vertex Scale = new Vertex(1, 1, 1);

        public TransformDx Copy()
        {
            return new TransformDx() { Position = this.Position.Clone(), Rotation = this.Rotation.Copy(), Scale = this.Scale.Clone() };
        }
    }
}
