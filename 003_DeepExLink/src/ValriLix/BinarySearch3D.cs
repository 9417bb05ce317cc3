using System;
using System.Collections.Generic;
using System.Linq;

namespace ValriLix
{
    /// <summary>
    /// Keeps the provider's point keys sorted by x and finds points in a box by bisection on x.
    /// The lists are a snapshot: points added later are found only after GenerateSortedLists runs
    /// again. A search before the first GenerateSortedLists generates the lists.
    /// </summary>
    public class BinarySearch3D
    {
        private VertexProvider provider;
        private List<int> sortedKeys;
        private List<double> sortedX;

        public BinarySearch3D(VertexProvider provider)
        {
            this.provider = provider;
        }

        public void GenerateSortedLists()
        {
            sortedKeys = provider.GetPointIndicesList().OrderBy(k => provider.GetPointByIndex(k).x).ToList();
            sortedX = sortedKeys.Select(k => provider.GetPointByIndex(k).x).ToList();
        }

        /// <summary>
        /// Position of the first x not below value.
        /// </summary>
        private int LowerBound(double value)
        {
            int lo = 0, hi = sortedX.Count;
            while (lo < hi)
            {
                int mid = (lo + hi) / 2;
                if (sortedX[mid] < value) lo = mid + 1;
                else hi = mid;
            }
            return lo;
        }

        /// <summary>
        /// Keys of the points inside the box spanned by the two corners, widened by range; z is
        /// tested only with use3D.
        /// </summary>
        public List<int> findPointsInRange(sVector3 min, sVector3 max, bool use3D, double range)
        {
            if (sortedKeys == null) GenerateSortedLists();
            var low = new sVector3(Math.Min(min.x, max.x) - range, Math.Min(min.y, max.y) - range, Math.Min(min.z, max.z) - range);
            var high = new sVector3(Math.Max(min.x, max.x) + range, Math.Max(min.y, max.y) + range, Math.Max(min.z, max.z) + range);
            var result = new List<int>();
            for (int i = LowerBound(low.x); i < sortedX.Count && sortedX[i] <= high.x; i++)
            {
                sVector3 p = provider.GetPointByIndex(sortedKeys[i]);
                if (p.y < low.y || p.y > high.y) continue;
                if (use3D && (p.z < low.z || p.z > high.z)) continue;
                result.Add(sortedKeys[i]);
            }
            return result;
        }

        /// <summary>
        /// The key of the nearest point within tolerance, or -1.
        /// </summary>
        public int findPointID(double x, double y, double z, bool use3D, double tolerance)
        {
            var target = new sVector3(x, y, z);
            int found = -1;
            double best = double.MaxValue;
            foreach (int key in findPointsInRange(target, target, use3D, tolerance))
            {
                sVector3 p = provider.GetPointByIndex(key);
                double distance = use3D ? p.DistanceToVector(target) : ((sVector2)p).DistanceToVector(target);
                if (distance <= tolerance && distance < best)
                {
                    best = distance;
                    found = key;
                }
            }
            return found;
        }
    }
}
