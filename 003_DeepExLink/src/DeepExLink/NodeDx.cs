/*
 * Vertex with a tag and a name; the two-argument constructor sets z to 0, and Copy returns a new
 * NodeDx with the same name, tag and coordinates.
 */
namespace DeepExLink
{
    public class NodeDx : Vertex
    {
        public string Tag;
        public string Name;

        public NodeDx() { }

        public NodeDx(double xPos, double yPos)
        {
            x = xPos;
            y = yPos;
            z = 0;
        }

        public NodeDx(double xPos, double yPos, double zPos)
        {
            x = xPos;
            y = yPos;
            z = zPos;
        }

        public NodeDx Copy()
        {
            return new NodeDx() { Name = this.Name, Tag = this.Tag, x = this.x, y = this.y, z = this.z };
        }
    }
}
