/*
 * Terrain vertex that extends a 3D point with a list id and a name, plus a helper that removes
 * coincident points from a list before triangulation.
 */
using System.Collections.Generic;
using System.Linq;
using ValriLix.Entities;
namespace ValriLix.Dtm
{
    public class sDtmVertexL : sVector3, IUniqueId<int>
    {
        public int id; // index number in list (starts from 0). When deleting  I nelement, we decrease all consecutive by 1
        public string Name;

        public sDtmVertexL getClone()
        {
          return new sDtmVertexL { id = this.id, Name=this.Name, x = this.x, y=this.y, z=this.z};

        }
        /// <summary>
        /// Plain copy of the coordinates, without id or Name.
        /// </summary>
        public sVector3 GetVector()
        { return new sVector3(this.x, this.y, this.z); }

        // remove vertices with same XY (if the same XYZ it doesnt matter, if not  means something is wrong)
        public static List<sDtmVertexL> ClearVertexList(List<sDtmVertexL> inputlist, double delta, bool check3Dcoincidence)
        {
            // Pairwise scan that keeps the first point of each coincident group, as judged by
            // CheckCoincidence with delta. A point already removed is not used as a reference, so
            // if A matches B and B matches C but A does not match C, only B is dropped. Survivors
            // keep their input order.
            bool[] isdeleted = new bool[inputlist.Count];

            List<sDtmVertexL> outlist;
            for (int i = 0; i < inputlist.Count; i++)
            {
                isdeleted[i] = false;
            }
            for (int j0 = 0; j0 < inputlist.Count - 1; j0++)
            {
                for (int j = j0 + 1; j < inputlist.Count; j++)
                {
                    if (isdeleted[j0] == false)
                    {
                        if (inputlist[j0].CheckCoincidence(inputlist[j], check3Dcoincidence, delta) == true)
                        {
                            isdeleted[j] = true;
                        }
                    }
                }
            }
            outlist = new List<sDtmVertexL>();
            for (int i = 0; i < inputlist.Count; i++)
            {
                if (isdeleted[i] == false)
                {
                    outlist.Add(inputlist[i]);
                }
            }
            return outlist;
        }
        public int GetID()
        {
            return this.id;
        }
        public void SetID(int newId)
        {
            this.id = newId;
        }
    }
}
