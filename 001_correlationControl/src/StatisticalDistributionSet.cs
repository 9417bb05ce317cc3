/*
 * Holds a list of StatisticalGroup entries; Sets stays null until assigned.
 */
using System.Collections.Generic;

namespace correlationControl
{
    public class StatisticalDistributionSet
    {
        public StatisticalDistributionSet() { }
        public List<StatisticalGroup> Sets { get; set; }
    }
}
