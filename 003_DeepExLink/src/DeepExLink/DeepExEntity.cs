/*
 * Base class that gives entities a name, a tag used as the unique key by the list helpers, and a
 * transform; both strings default to a single space.
 */
using System.Xml.Serialization;

namespace DeepExLink
{
    public class DeepExEntity : IUniqueKey
    {
        //This is a base class for encapsulating common features for any of the defined
        //classes in DeepEx Project

        public string Name = " ";          //A printable name for the object
        public string Tag = " ";           //A protected name to identify the object uniquely at any time
        public TransformDx Transform = new TransformDx();
        /// <summary>
        /// Static, so one reference is shared by every entity.
        /// </summary>
        public static DeepExRefTypeDatabase dbRef;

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
}
