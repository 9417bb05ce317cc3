/*
 * Holds a named, colored XY series both as a ZedGraph PointPairList and as copied x and y arrays,
 * plus an optional LineItem in myCurve. Width and Symbol are stored locally and, once myCurve is
 * assigned, also pushed to that LineItem; name, color and ShowMarker are only stored.
 */
using System.Drawing;
using ZedGraph;

namespace correlationControl
{ 
    public class GraphCurve
    {
        private string curveName = "Curve Name";
        private Color curveColor = Color.Red;
        private float width = 1;
        private SymbolType symbol = SymbolType.None;
        private PointPairList values = new PointPairList();
        private int errorCode = 0;
        private LineItem curveItem;
        private bool showMarker = false;

        public double[] xValues;
        public double[] yValues;

        public string CurveName { get => curveName; set => curveName = value; }
        public Color CurveColor { get =>curveColor; set => curveColor = value; }
        public float Width { get => width;
             set
            {
                width = value;
                // Before myCurve is set only the field changes, and assigning myCurve later does
                // not apply the stored width to it.
                if (myCurve != null)
                {
                    myCurve.Line.Width = value;
                }
            }
        }
       
        public SymbolType Symbol { get => symbol;
            set
            {
                symbol = value;
                if (myCurve != null)
                {
                    myCurve.Symbol.Type = value;
                }
            }
        }
        public PointPairList Values { get => values; }
        public int ErrorCode { get => errorCode; }
        public bool ShowMarker { get => showMarker; set => showMarker = value; }
        
        public GraphCurve(string curveName,Color curveColor,double[]xData,double[] yData)
        {
            this.curveName = curveName;
            this.curveColor = curveColor;
            
            // Length follows xData, so yData must be at least as long or indexing it throws, and
            // extra y values are ignored; the arrays are fresh copies, unaffected by later changes
            // to the inputs.
            xValues = new double[xData.Length];
            yValues = new double[xData.Length];
            for (int i = 0; i < xData.Length; i++)
            {
                values.Add(xData[i], yData[i]);
                xValues[i] = xData[i];
                yValues[i] = yData[i];
            }

        }

        public override string ToString()
        {
            return curveName;
        }

        public LineItem myCurve { get => curveItem; set => curveItem = value; }
    }
}
