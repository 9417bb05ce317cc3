/*
 * Keeps utility lines in a network. Each line is a surface polyline plus a list of connections,
 * and each connection pairs a vertex index with a string ConnectedTo. Lines are looked up by tag
 * with a linear scan, and duplicate tags are rejected on add.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DeepExLink
{
    public class UtilitiesNetworkDx : IUniqueKey
    {
        public string Tag;    //Unique key for the reference
        public string Name;   //Name for the reference to use it in the UI if desired
        public string Description; //Free description for the reference

        public int TYPE; //0 = Default

        /// <summary>
        /// Stays in list mode, so GetWallSegmentByTag scans UtilityLines and returns the first line
        /// whose tag equals the argument exactly.
        /// </summary>
        private ListManager listManager = new ListManager();

        public List<UtilityLineDx> UtilityLines = new List<UtilityLineDx>();

        public KeyManager keyManager = null;
        /// <summary>
        /// Returns null when the index is at or past the end of UtilityLines.
        /// </summary>
        public UtilityLineDx GetUtilityLineByIndex(int index)
        {
            if (index < this.UtilityLines.Count)
            {
                return this.UtilityLines[index];
            }
            return null;
        }

        public UtilityLineDx GetWallSegmentByTag(string tag)
        {
            return (UtilityLineDx)listManager.GetItemByTag<UtilityLineDx>(this.UtilityLines, tag);
        }

        /// <summary>
        /// Throws DuplicateDefinitionException when the tag is already used; nothing is added in
        /// that case.
        /// </summary>
        public void AddUtilityLine(UtilityLineDx ul)
        {
            if (GetWallSegmentByTag(ul.Tag) == null)
            {
                this.UtilityLines.Add(ul);
            }
            else
            {
                DeepExProject.DuplicateDefinitionException e = new DeepExProject.DuplicateDefinitionException("Duplicate Utility Line Definition");
                throw e;
            }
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

        public string getDescription()
        {
            return this.Description;
        }

        public void setDescription(string newDes)
        {
            this.Description = newDes;
        }

    }


    public class UtilityLineDx : DeepExEntity
    {
        //This class represents a utility line made of connected utility sections.

        public class UtilitySection : IUniqueKey
        {
            /// <summary>
            /// Every new section starts with the tag DEFAULT, so two sections that are never
            /// retagged share a tag.
            /// </summary>
            public string Name = "Utility Section";
            public string Tag = "DEFAULT";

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
        }

        /// <summary>
        /// Vertex with curvature from PolylineVertexDx, plus width, height and wall thickness that
        /// default to 1, 1 and 0.2.
        /// </summary>
        public class UtilityVertex : PolylineVertexDx
        {
            public double Width = 1;
            public double Height = 1;
            public double WallThickness = 0.2;
        }

        //The start and end point of the utility line are defined by the vertex list
        //of the Surface line. Use the first and last vertex to define them.
        public Polyline3D SurfaceLine = new Polyline3D();

        /// <summary>
        /// A struct, so an element read from ConnectionList is a copy; to change one, assign the
        /// modified value back by index.
        /// </summary>
        public struct UtilityConnection
        {
            public int VertexIndex;
            public string ConnectedTo;
        }
        public List<UtilityConnection> ConnectionList = new List<UtilityConnection>();
    }
}
