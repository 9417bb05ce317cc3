
namespace DeepExLink
{
    public class WallTemplateDx : IUniqueKey
    {
        public string Name = " ";
        public string Tag = " ";
        public WallItemConstraints Constraints = new WallItemConstraints();
        /// <summary>
        /// Nominal size of the template, without overlaps. WallSectionDx.GetXOverlap and
        /// GetItemsSizeX read its x.
        /// </summary>
        public Vertex Dimension = new Vertex(1, 0.5, 10);//dimensioni nomrali senza contare gli scarti
        /// <summary>
        /// Insertion point relative to the module origin. WallSectionDx.GetReferencePoint adds it
        /// to the first item's position.
        /// </summary>
        public Vertex ReferencePoint = new Vertex(0, 0, 0);//indica il punto di inserimento rispetto allo 0,0 del modulo

        //Voice Reference
        public Vertex AnchorStart = new Vertex(0, 0, 0);//indica il punto di connessione sinistro
        /// <summary>
        /// With the defaults, chaining moves the next item by 1 along x.
        /// </summary>
        public Vertex AnchorEnd = new Vertex(1, 0, 0);//indica il punto di connessione destro

        public ComponentCollectionDx Components = new ComponentCollectionDx();
        public bool AlternateUsesOffset = false;//se flippo devo fare offset delle componenti sinistre o destre
        public double AlternateOffset = 0;
        public bool AlternateIsFlipped = false;

        public Vertex GetAnchorPointStart()
        {
            return AnchorStart;
        }
        public Vertex GetAnchorPointEnd()
        {
            return AnchorEnd;
        }
        public Vertex GetAnchorDelta()
        {
            // This is the step from this template's start anchor to its end anchor. It is (1,0,0)
            // with the defaults.
            return AnchorEnd-AnchorStart;
        }

        public string getTag()
        {
            return Tag;
        }
        public void setTag(string newKey)
        {
            this.Tag = newKey;
        }
        public string getName()
        {
            return this.Name;
        }
        public void setName(string newName)
        {
            this.Name = newName;
        }
    }
}
