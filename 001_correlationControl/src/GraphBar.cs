/*
 * Wraps a named, colored series as a ZedGraph PointPairList whose X values are indices; Normalize
 * clamps and shortens that same list in place, so later reads of Values see the edited points.
 */
using System.Drawing;
using ZedGraph;

namespace correlationControl
{
    public class GraphBar
    {
        private string barName = "Curve Name";
        private Color barColor = Color.Red;
        private float width = 1;
        private SymbolType symbol = SymbolType.None;
        private PointPairList values = new PointPairList();
        private int errorCode = 0;
        private LineItem barItem;
        private bool showMarker = false;

        public double[] yValues;

        public string BarName { get => barName; set => barName = value; }
        public Color BarColor { get => barColor; set => barColor = value; }
        public float Width { get => width; set => width = value; }
        public SymbolType Symbol { get => symbol; set => symbol = value;}
        public PointPairList Values { get => values; }
        public int ErrorCode { get => errorCode; }
        public bool ShowMarker { get => showMarker; set => showMarker = value; }

        public GraphBar(string barName, Color barColor, double[] Data)
        {
            this.barName = barName;
            this.barColor = barColor;
            
            // Sample i becomes point (i, Data[i]), so Data {5, 7} yields (0,5) and (1,7).
            for (int i = 0; i < Data.Length; i++)
            {
                values.Add(i, Data[i]);
            }
        }

        /// <summary>
        /// Clamps Y into [valMin, valMax] for each point visited, then keeps only indices 0..ii.
        /// With nPoint 2 and five points, points 0 to 2 are clamped, ii stops at 2, and indices 3
        /// and 4 are removed.
        /// </summary>
        public void Normalize(double valMin, double valMax,int nPoint)
        {
            int ii = 0;
            foreach(PointPair point in Values)
            {
                if (point.Y <= valMin) point.Y = valMin;
                if (point.Y >= valMax) point.Y = valMax;
                if (ii >= nPoint) break;
                ii++;
            }

            // Deleting from the end backward keeps the lower indices valid while items are
            // removed.
            for(int i=values.Count-1; i>ii; i--)
            {
                values.RemoveAt(i);
            }
        }

        public override string ToString()
        {
            return barName;
        }
    }
}
