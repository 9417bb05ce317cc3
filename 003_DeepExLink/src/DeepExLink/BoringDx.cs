/*
 * Plain data for a boring log: layers as soil tag and distance pairs, an optional SPT record with
 * per-depth blow counts, and soil types with a default name, tag and colour.
 */
using System;
using System.Collections.Generic;

namespace DeepExLink
{
    public class BoringDx : DeepExEntity
    {
        public List<BoringLayerItemDx> Layers = new List<BoringLayerItemDx>();

        public class BoringLayerItemDx
        {
            public string SoilTag;
            public double Distance;
        }

        /// <summary>
        /// Null until assigned, so a boring without penetration data has no record.
        /// </summary>
        public SptRecordDx Spt;
    }
    public class SptRecordDx : DeepExEntity
    {
        public string OperatorName;
        public string CompanyName;

        public double WaterElevation;
        public double TopElevation;

        public double Efficiency = 0.70;

        public List<SptPointDx> SptData = new List<SptPointDx>();
    }

    public class SptPointDx
    {
        public double Z;
        public int SptN;
        public int Spt1;
        public int Spt2;
        public int Spt3;

        public double RQD;
    }

    public class SoilTypeDx
    {
        public string Name = "Default Soil";

        public string Tag = "SOIL_000";

        public int Type = 0;

        public string Color = "#FFDDBB"; //HTML color string
    }
}
