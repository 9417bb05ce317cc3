namespace DeepExLink
{
    /// <summary>
    /// Wale cross-section definition, found by Tag through the IUniqueKey accessors. BeamCount and
    /// useMultipleBeams describe how many beams make up the wale.
    /// </summary>
    public class WaleSectionDx : IUniqueKey
    {
        public string Name = "Wale";
        public string Tag = " ";
        public int Type = 0;
        public double Clearance = 0;

        //Dimensione
        public string BeamSectionTag = "";//definisce se verra usata una singola sezione di beam o piu
        public string ConcreteSectionTag = "";
        public bool useMultipleBeams = false;
        public int BeamCount = 1;
        public double VerticalRotation = 0;//angolo mediate il quale e orruotato l
        public double TransverseAngle = 0;//angolo traversale del wale, calcolato il modo tale da arrivare a 15cm dalla recinzione senza buttare il beam in testa
        public bool isCapBeam = false;

        //final
        public ComponentCollectionDx Components = new ComponentCollectionDx();

        /// <summary>
        /// These accessors satisfy IUniqueKey. setTag writes the new key without checking it
        /// against other sections.
        /// </summary>
        public string getTag()
        {
            return this.Tag;
        }
        public void setTag(string newKey)
        {
            this.Tag = newKey;
        }
        public string getName()
        {
            return Name;
        }
        public void setName(string newName)
        {
            Name = newName;
        }
    }
}
