/*
 * Footing entity holding one slab type, a list of axial loads and column wall items.
 */
using System.Collections.Generic;

namespace DeepExLink
{
    public class FootingsDx : DeepExEntity
    {
        public SlabTypeDx FootingSlab = new SlabTypeDx();

        public List<double> AxialLoad = new List<double>();

        public List<WallItemDx> Columns = new List<WallItemDx>();
    }
}
