/*
 * Describes a hydraulic strut section made of four beam sections and two end connectors. It has
 * its own name and tag, so it can be stored by tag. Beam lookups go through an integer type that
 * matches the HYD_ constants.
 */
using System;
using System.Linq;

namespace DeepExLink
{
    public class HydraulicSectionDx : IUniqueKey
    {

        public StrutConnector ConnectorStart;
        public StrutConnector ConnectorEnd;

        public BeamSectionDx BeamMain;
        public BeamSectionDx BeamOuter;
        public BeamSectionDx BeamInner;
        public BeamSectionDx BeamTransition;

        public string Name = "";
        public string Tag = "";

        /// <summary>
        /// Maps 1, 2 and 3 to outer, inner and transition; 0 and any other value, even an
        /// out-of-range one, fall back to the main beam.
        /// </summary>
        public BeamSectionDx GetBeamSectionByType(int beamType)
        {
            switch (beamType)
            {
                case HYD_OUTER:
                    return this.BeamOuter;
                case HYD_INNER:
                    return this.BeamInner;
                case HYD_TRANSITION:
                    return this.BeamTransition;
                default:
                    return this.BeamMain;
            }
        }

        /// <summary>
        /// Starts at zero so the result is never negative, and calls all four beams, so each must
        /// be set; widths 0.3, 0.5, 0.4 and 0.2 give 0.5.
        /// </summary>
        public double GetMaxWidth(bool isFlat)
        {
            double w = 0;
            w = Math.Max(BeamInner.GetWidth(isFlat), w);
            w = Math.Max(BeamOuter.GetWidth(isFlat), w);
            w = Math.Max(BeamMain.GetWidth(isFlat), w);
            w = Math.Max(BeamTransition.GetWidth(isFlat), w);
            return w;
        }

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
            return this.Name;
        }

        public void setName(string newName)
        {
            this.Name = newName;
        }

        public const int HYD_BEAM_MAIN = 0;
        public const int HYD_OUTER = 1;
        public const int HYD_INNER = 2;
        public const int HYD_TRANSITION = 3;
    }

    public class StrutConnector
    {
        public string Id = " ";
        public int Type = 0;

        public int PlateCountWall = 2;
        public int PlateCountStrut = 1;

        public double tP; //plates

        public double D, B;

    }
}
