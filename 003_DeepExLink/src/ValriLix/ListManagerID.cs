using System.Collections.Generic;

namespace ValriLix
{
    /// <summary>
    /// Keeps a caller's list and its id-to-item dictionary in step for items with unique ids.
    /// </summary>
    public class ListManagerID<K, T> where T : IUniqueId<K>
    {
        private Dictionary<K, T> dictionary;

        /// <summary>
        /// Ties the dictionary to the list and fills it anew from the list; a repeated id throws.
        /// </summary>
        public void InitializeExternalDictionary(List<T> list, Dictionary<K, T> dict)
        {
            dictionary = dict;
            dictionary.Clear();
            foreach (T item in list)
            {
                dictionary.Add(item.GetID(), item);
            }
        }

        public void AddItem(List<T> list, T item)
        {
            dictionary.Add(item.GetID(), item);
            list.Add(item);
        }

        public void Reset(List<T> list)
        {
            list.Clear();
            dictionary.Clear();
        }
    }
}
