using System;
using System.Collections.Generic;
using System.Linq;

namespace DeepExLink
{
    /// <summary>
    /// Holds one graph axis: a list of per-stage values plus a parallel "after" list, with a cached
    /// min/max over them.
    /// </summary>
    public class GraphAxisDx
    {
        public double Scale = 1;
        public string Name = "Axis name";
        public string UnitName = "unit";

        public int Style = dxTypes.graphStyle.AREA_VERTICAL_FILLED;
        public int Direction = dxTypes.graphAxisDirection.X_AXIS;

        public bool hasUniqueValues = false;

        /// <summary>
        /// When false, GetAfterValue reads Values and CalculateMinMax ignores ValuesAfter, even
        /// though every setter still fills ValuesAfter.
        /// </summary>
        public bool hasBeforeAfterValues = false;
        public int ValuesCount = 1;

        /// <summary>
        /// Defaults to the first wales result code, so an axis that never sets this reads as that
        /// kind.
        /// </summary>
        public int GraphType = GraphDx.GraphAxisDefinitions.WalesResults.L;

        public string StageName = "";

        public List<double> Values = new List<double>();
        public List<double> ValuesAfter = new List<double>();

        /// <summary>
        /// Replaces both lists with the same numbers, so before and after stay equal in length and
        /// content. The min/max cache is not cleared here; callers pass reCalc true after changing
        /// values.
        /// </summary>
        public void SetValues(double[] vals)
        {
            Values.Clear();
            ValuesAfter.Clear();
            for (int valIndx = 0; valIndx < vals.Length; valIndx++)
            {
                Values.Add(vals[valIndx]);
                ValuesAfter.Add(vals[valIndx]);
            }
        }

        /// <summary>
        /// valAfter must have at least as many items as vals or indexing throws partway, after both
        /// lists were already cleared. Extra items in valAfter are ignored.
        /// </summary>
        public void SetValues(double[] vals, double[] valAfter)
        {
            Values.Clear();
            ValuesAfter.Clear();
            for (int valIndx = 0; valIndx < vals.Length; valIndx++)
            {
                Values.Add(vals[valIndx]);
                ValuesAfter.Add(valAfter[valIndx]);
            }
        }
        /// <summary>
        /// Set only by CalculateMinMax. No setter clears it, so the cache stays valid until someone
        /// asks for a recalculation.
        /// </summary>
        private bool isMinMaxCalced = false;
        private double minValueCache = 0;
        private double maxValueCache = 0;

        /// <summary>
        /// Gets the minimum value of the axis values. If parameter reCalc is true, the values are calculated again.
        /// The end building (after) phase values are also taken into account.
        /// </summary>
        /// <param name="reCalc">Value to indicate re-calculation of min-max</param>
        /// <returns></returns>
        public double GetMinValue(bool reCalc)
        {
            if (!isMinMaxCalced || reCalc)
            {
                CalculateMinMax();
            }
            return minValueCache;
        }

        /// <summary>
        /// Gets the maximum value of the axis values. If parameter reCalc is true, the values are calculated again.
        /// The end building (after) phase values are also taken into account.
        /// </summary>
        /// <param name="reCalc">Value to indicate re-calculation of min-max</param>
        /// <returns></returns>
        public double GetMaxValue(bool reCalc)
        {
            if (!isMinMaxCalced || reCalc)
            {
                CalculateMinMax();
            }
            return maxValueCache;
        }

        /// <summary>
        /// Calculates the minimum and maximum values in the axis. The end building (after) phase values are also taken into account.
        /// </summary>
        private void CalculateMinMax()
        {
            // Empty axis: leaves the old cache and flag untouched, so earlier results (or 0) are
            // still returned.
            if (Values.Count > 0)
            {
                double min = GetValue(0);
                double max = GetValue(0);
                foreach (double v in Values)
                {
                    min = Math.Min(min, v);
                    max = Math.Max(max, v);
                }
                if (hasBeforeAfterValues)
                {
                    foreach (double v in ValuesAfter)
                    {
                        min = Math.Min(min, v);
                        max = Math.Max(max, v);
                    }
                }

                minValueCache = min;
                maxValueCache = max;
                isMinMaxCalced = true;
            }
        }

        /// <summary>
        /// Adds axis value. The same value is added to the "before" and "after" lists.
        /// </summary>
        /// <param name="val">The value to add</param>
        public void AddValue(double val) // for axes without before/after data, like gen. area or spacing
        {
            Values.Add(val);
            ValuesAfter.Add(val);
        }

        /// <summary>
        /// Adds axis values. Adds value to both the "before" and "after" lists.
        /// </summary>
        /// <param name="val">Value to add as building phase value</param>
        /// <param name="valAfter">Value to add as end building phase value</param>
        public void AddValuesBeforeAfter(double val, double valAfter)
        {
            Values.Add(val);
            ValuesAfter.Add(valAfter);
        }

        /// <summary>
        /// Gets the building phase value
        /// </summary>
        /// <param name="index">The index of the value</param>
        /// <returns></returns>
        public double GetValue(int index)
        {
            return Values[index];
        }

        /// <summary>
        /// Gets the end building phase value
        /// </summary>
        /// <param name="index">The index of the value</param>
        /// <returns></returns>
        public double GetAfterValue(int index)
        {
            if (hasBeforeAfterValues)
            {
                return ValuesAfter[index];
            }
            else
            {
                return Values[index];
            }
        }

        /// <summary>
        /// Gets the last end building phase value
        /// </summary>
        /// <returns></returns>
        public double GetLastValue()
        {
            return GetAfterValue(Values.Count - 1);
        }
    }
        
    /// <summary>
    /// Groups up to three axes with the scale and sign applied when values are read. Each axis
    /// keeps its raw values.
    /// </summary>
    public class GraphAttributes
    {
        public GraphAxisDx X_axis;
        public GraphAxisDx Y_axis;
        public GraphAxisDx Z_axis;

        public double X_scale = 1;
        public double Y_scale = 1;
        public double Z_scale = 1;

        public bool X_isReversed = false;
        public bool Y_isReversed = false;
        public bool Z_isReversed = false;

        public GraphAttributes(GraphAxisDx Xax, GraphAxisDx Yax, GraphAxisDx Zax, double xScale, double yScale, double zScale, bool Xrev, bool Yrev, bool Zrev)
        {
            X_axis = Xax;
            Y_axis = Yax;
            Z_axis = Zax;

            X_scale = xScale;
            Y_scale = yScale;
            Z_scale = zScale;

            X_isReversed = Xrev;
            Y_isReversed = Yrev;
            Z_isReversed = Zrev;
        }

        /// <summary>
        /// Gets the scaled x-axis value, taking also reversing into account
        /// </summary>
        /// <param name="index">The index of the value</param>
        /// <returns></returns>
        public double GetXvalue(int index)
        {
            // Reversal negates the scaled value. For example, raw 2.5, scale 1000 and reversed
            // gives -2500.
            return X_axis.GetValue(index) * X_scale * (X_isReversed ? -1 : 1);
        }

        /// <summary>
        /// Gets the scaled y-axis value, taking also reversing into account
        /// </summary>
        /// <param name="index">The index of the value</param>
        /// <returns></returns>
        public double GetYvalue(int index)
        {
            return Y_axis.GetValue(index) * Y_scale * (Y_isReversed ? -1 : 1);
        }

        /// <summary>
        /// Gets the scaled z-axis value, taking also reversing into account
        /// </summary>
        /// <param name="index">The index of the value</param>
        /// <returns></returns>
        public double GetZvalue(int index)
        {
            return Z_axis.GetValue(index) * Z_scale * (Z_isReversed ? -1 : 1);
        }

        /// <summary>
        /// Gets the scaled after-building phase x-axis value, taking also reversing into account
        /// </summary>
        /// <param name="index">The index of the value</param>
        /// <returns></returns>
        public double GetXvalueAfter(int index)
        {
            return X_axis.GetAfterValue(index) * X_scale * (X_isReversed ? -1 : 1);
        }

        /// <summary>
        /// Gets the scaled after-building phase y-axis value, taking also reversing into account
        /// </summary>
        /// <param name="index">The index of the value</param>
        /// <returns></returns>
        public double GetYvalueAfter(int index)
        {
            return Y_axis.GetAfterValue(index) * Y_scale * (Y_isReversed ? -1 : 1);
        }

        /// <summary>
        /// Gets the scaled after-building phase z-axis value, taking also reversing into account
        /// </summary>
        /// <param name="index">The index of the value</param>
        /// <returns></returns>
        public double GetZvalueAfter(int index)
        {
            return Z_axis.GetAfterValue(index) * Z_scale * (Z_isReversed ? -1 : 1);
        }

        /// <summary>
        /// Gets the last, scaled x-axis value, taking also reversing into account
        /// </summary>
        /// <returns></returns>
        public double GetLastXvalue()
        {
            return X_axis.GetLastValue() * X_scale * (X_isReversed ? -1 : 1);
        }

        /// <summary>
        /// Gets the last, scaled y-axis value, taking also reversing into account
        /// </summary>
        /// <returns></returns>
        public double GetLastYvalue()
        {
            return Y_axis.GetLastValue() * Y_scale * (Y_isReversed ? -1 : 1);
        }

        /// <summary>
        /// Gets the last, scaled z-axis value, taking also reversing into account
        /// </summary>
        /// <returns></returns>
        public double GetLastZvalue()
        {
            return Z_axis.GetLastValue() * Z_scale * (Z_isReversed ? -1 : 1);
        }
    }
    
    /// <summary>
    /// A graph with a list of axes, where the first axis is treated as the horizontal one.
    /// </summary>
    public class GraphDx : DeepExEntity
    {
        public string ParentTag;

        public string GraphTitle = "Graph";
        public int MainAxisIndex = 0;
        public int StageIndex = 0;
        public List<GraphAxisDx> Axes = new List<GraphAxisDx>();

        public GraphAxisDx GetHorizontalAxis()
        {
            // Returns null rather than throwing when no axes exist, so callers must check.
            if(Axes.Count>0)
            {
                return Axes[0];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Static ints, not consts, so they can be reassigned at run time and cannot be used in
        /// switch labels.
        /// </summary>
        public static class GraphAxisDefinitions
        {
            public static class WalesResults
            {
                public static int L = 0;
                public static int W = 1;
                public static int QL = 2;
                public static int M = 3;
                public static int V = 4;
                public static int P = 5;
                public static int DY = 6;
                public static int Mcap = 7;
                public static int Vcap = 8;
                public static int StrChk = 9;
                public static int StrChkM = 10;
                public static int StrChkV = 11;
            }
        }
    }
    
}
