/*
 * Stores a minimum, a maximum and a count as plain settable values, with no checks between them.
 */
namespace correlationControl
{
    public class StatisticalGroup
    {
        private double valMin;
        private double valMax;
        private int nVal;

        public double ValMin { get => valMin; set => valMin = value; }
        public double ValMax { get => valMax; set => valMax = value; }
        public int NVal { get => nVal; set => nVal = value; }
    }
}
