using ValriLix;



namespace DeepExLink
{
    /// <summary>
    /// One module of a wall segment. Its final position is rebuilt by WallSegmentDx.UpdatePositions
    /// from isRelativeTo, RelativeItemTag and RelativePosition.
    /// </summary>
    public class WallItemDx : DeepExEntity
    {
        //Abbiamo due casi, il primo dove useLocalDef = false e il secondo dove useLocalDef = true
        //Nel primo caso le dimensioni sono quelle del Dx.Tag specificato in SectionTag, 
        //Nel secondo caso Dimension contiene le dimensioni string esatte del elemento da usare
        public bool useLocalDef = false;
        public int LocalIndex = -1;//il pacchetto di problemi si risolverebbe usando gli apstractFactory

        public string SectionTag = "DEFAULT";
        public Vertex Dimension = new Vertex(-1, -1, -1);

        public bool isAlternate = false;
        public bool isLast = false;

        public int SingleTemplateIndex = -1;

        public bool isManuallyModified = false;//indica se l'oggetto e stato spostato rispetto all'allineamento delle due ascisse
        public bool useAbsoluteElevation = false;//indica se devono essere utilizzate le quote relative o le quote assolute

        public Vertex InitialOffsetFromReference = new Vertex(0, 0, 0);

        //Future
        public string LayerTag = "MAIN";//indica quale layer utilizzare


        /// <summary>
        /// WallSegmentDx.UpdatePositions reads these dxTypes.wallItemPosition modes:
        /// RELATIVE_TO_SEGMENTSTART is absolute, RELATIVE_TO_SEGMENTEND is measured back from the
        /// segment end, and RELATIVE_TO_PREVIOUS to RELATIVE_TO_BELLOW are measured from the item
        /// named in RelativeItemTag.
        /// </summary>
        public int isRelativeTo = dxTypes.wallItemPosition.RELATIVE_TO_SEGMENTSTART;//scegliendo una delle tre modalita cambiano le proprieta che utilizzeremo
        public string RelativeItemTag = "";
        public Vertex RelativePosition = new Vertex(0, 0, 0);//indica la distanza dal punto in cui e riferita, questo valore viene recalcolato sull'asse delle X ogni modifica effettuata

        public bool isDisabled = false;//permette di disattivare un wallItem

        /// <summary>
        /// Returns whatever the database lookup gives. Callers such as GetDimensions handle a null
        /// result.
        /// </summary>
        public WallSectionDx GetWallSection()
        {
            return DeepExEntity.dbRef.GetWallSectionByTag(SectionTag);
        }

        public int GetTemplateIndex()
        {
            // A negative index means no single template was chosen, and it maps to the first
            // section item.
            if (SingleTemplateIndex < 0)
            {
                return 0;
            }
            else
            {
                return SingleTemplateIndex;
            }
        }

        public bool isSecondary()
        {
            // Only indexes above 0 are secondary. Both 0 and the unset value -1 count as main
            // items.
            if (SingleTemplateIndex > 0) return true;
            return false;
        }

        public void SetFromSectionAndHeight(Vertex insPnt, WallSectionDx section, int itemIndex, bool keepItemOffset, double height)
        {
            Transform.Position = insPnt.Clone();
            SectionTag = section.Tag;
            // A negative itemIndex takes the whole section's nominal size. Otherwise the size
            // comes from that item's template, with z replaced by the given height.
            if (itemIndex < 0) Dimension = section.DimensionNominal.Clone();
            else
            {
                WallSectionItemDx ws = section.GetWallItem(itemIndex);
                if (keepItemOffset)
                {
                    // With keepItemOffset, the item's position inside the section is added to the
                    // insertion point.
                    Transform.Position += ws.Transform.Position;
                }
                Dimension = ws.GetTemplate().Dimension.Clone();
                Dimension.z = height;
                SingleTemplateIndex = itemIndex;
            }

        }

        public string GetSectionTag()
        {
            return SectionTag;
        }

        public Vertex GetDimensions()
        {
            Vertex dim = Dimension.Clone();
            // A negative component means "not set" and falls back to the section's nominal size.
            // If the section cannot be found, the negative values are returned unchanged.
            if (dim.x < 0 || dim.y < 0 || dim.z < 0)
            {
                WallSectionDx wallSection = this.GetWallSection();
                if (wallSection != null)
                {
                    if (dim.x < 0) dim.x = wallSection.DimensionNominal.x;
                    if (dim.y < 0) dim.y = wallSection.DimensionNominal.y;
                    if (dim.z < 0) dim.z = wallSection.DimensionNominal.z;
                }
            }
            return dim;
        }
    }
}
