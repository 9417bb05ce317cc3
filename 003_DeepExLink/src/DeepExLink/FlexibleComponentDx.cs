/*
 * Line-like component whose start is the transform position and whose end is stored as an offset
 * from it, so its length depends only on that offset.
 */
using System.Linq;
using System.Xml.Serialization;

namespace DeepExLink
{
    /// <summary>
    /// XmlInclude lets XmlSerializer write and read the listed subclasses wherever a
    /// FlexibleComponentDx is declared.
    /// </summary>
    [XmlInclude(typeof(HydraulicComponentDx))]
    [XmlInclude(typeof(ReferencePointDx))]
    [XmlInclude(typeof(BeamTypeDx))]
    [XmlInclude(typeof(LaggingTypeDx))]
    [XmlInclude(typeof(ConcreteTypeDx))]
    [XmlInclude(typeof(RebarTypeDx))]
    [XmlInclude(typeof(SheetTypeDx))]
    [XmlInclude(typeof(RebarCollectionDx))]
    public class FlexibleComponentDx : DeepExEntity
    {
        //Definition of a flexible component, that is an object that is defined
        //by the START POSITION and a direction vector.
        //The direction vector points at the end of the line
        //The ENDING POINT is THE START POSITION + DIRECTION VECTOR
        //----------------------------------------------------------------

        //Endpoint displacement from the start position. 
        public Vertex EndDelta = new Vertex();

        //Linear or curved shape
        public bool isLinear = true;

        //Distance from start and end to an anchored point
        public double DistanceFromStart = 0;   //Default
        public double DistanceFromEnd = 0;     //Default

        //Define reset points for anchored positions (to a zero deflection point, or a anchored prop)
        public bool isAnchoredAtStart = true;
        public bool isAnchoredAtEnd = true;


        public bool usePosition = false; //Do not use when allocating, default is direction vector
        public bool IsSecondary = false;

        /// <summary>
        /// Returns the transform's own position object, so changing its fields moves the start and,
        /// with it, the end.
        /// </summary>
        public Vertex GetStartPosition()
        {
            return this.Transform.Position;
        }

        //Return local position relative to transforms
        public Vertex GetEndPosition()
        {
            Vertex XYZ = this.Transform.Position + this.EndDelta;
            return XYZ;
        }

        /// <summary>
        /// Stores the offset from the current start: start (2,0,0) and end (5,4,0) give EndDelta
        /// (3,4,0), and moving the start afterwards carries the end along.
        /// </summary>
        public void SetEndPosition(Vertex endVertex)
        {
            this.EndDelta = endVertex - this.Transform.Position;
        }

        /// <summary>
        /// Length of the offset alone, so the position has no effect; the example above gives 5.
        /// </summary>
        public double GetLength()
        {
            Vertex start = Vertex.Zero();
            return start.DistanceToVertex3D(this.EndDelta);
        }

        /// <summary>
        /// Clones the offset and the transform but copies Name and Tag as they are. The target
        /// therefore shares the tag and cannot join the same tag-checked list without a duplicate
        /// error.
        /// </summary>
        protected void duplicateBasePropertiesTo(FlexibleComponentDx fc)
        {
            fc.DistanceFromEnd = this.DistanceFromEnd;
            fc.DistanceFromStart = this.DistanceFromStart;
            fc.EndDelta = this.EndDelta.Clone();
            fc.isAnchoredAtEnd = this.isAnchoredAtEnd;
            fc.isAnchoredAtStart = this.isAnchoredAtStart;
            fc.isLinear = this.isLinear;
            fc.Name = this.Name;
            fc.Tag = this.Tag;
            fc.Transform = this.Transform.Copy();
        }
    }
}
