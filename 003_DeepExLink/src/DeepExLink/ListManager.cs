/*
 * Wraps a List<T> with tag-based add, insert, lookup and removal for items that
 * implement IUniqueKey, and throws DuplicateDefinitionException when a tag is reused. An optional
 * dictionary mode keeps a tag-to-item cache beside the list. Once useDictionary is true, tag
 * lookups read only the cache, so the list and the cache must be changed together through these
 * methods. The list's element type gives T, so calls need no type arguments.
 */
using System;
using System.Collections.Generic;
namespace DeepExLink
{
    public class ListManager
    {
        //This class implements the added functionality to clear the use of List<T> class 
        //on wrappers.

        public bool useDictionary = false;

        private Dictionary<string, Object> dictionary;

        /// <summary>
        /// Turns dictionary mode on and fills the cache from the current list; two items with the
        /// same tag make Dictionary.Add throw ArgumentException.
        /// </summary>
        public void InitializeDictionary<T>(List<T> listRef)
        {
            useDictionary = true;
            dictionary = new Dictionary<string, Object>();
            //Add the already existing
            foreach (T e in listRef)
            {
                dictionary.Add(((IUniqueKey)e).getTag(), e);
            }
        }

        /// <summary>
        /// Empties the list and, in dictionary mode, the cache; a missing cache is built from the
        /// now empty list.
        /// </summary>
        public void Reset<T>(List<T> listRef)
        {
            listRef.Clear();
            if (useDictionary)
            {
                if (dictionary != null)
                {
                    dictionary.Clear();
                }
                else
                {
                    InitializeDictionary<T>(listRef);
                }
            }

        }

        /// <summary>
        /// Empties only the cache and keeps the list's items; a missing cache is built from the
        /// list instead.
        /// </summary>
        public void ResetCache<T>(List<T> listRef)
        {
            if (useDictionary)
            {
                if (dictionary != null)
                {
                    dictionary.Clear();
                }
                else
                {
                    InitializeDictionary<T>(listRef);
                }
            }

        }

        /// <summary>
        /// Shallow copy: the new list holds the same item references.
        /// </summary>
        public static List<T> CloneList<T>(List<T> listRef)
        {
            List<T> resultList = new List<T>();

            foreach (T item in listRef)
            {
                resultList.Add(item);
            }
            return resultList;
        }

        /// <summary>
        /// Returns false for a null list or item, throws DuplicateDefinitionException for an
        /// existing tag, and otherwise appends the item and adds it to the cache.
        /// </summary>
        public bool AddItem<T>(List<T> listRef, IUniqueKey newItem)
        {
            if (listRef != null)
            {
                if (newItem == null) return false; //Null exception
                if (this.GetItemByTag<T>(listRef, newItem.getTag()) == null)
                {
                    listRef.Add((T)newItem);
                    if (useDictionary)
                    {
                        dictionary.Add(newItem.getTag(), newItem);
                    }
                    return true;
                }
                else
                {
                    DeepExProject.DuplicateDefinitionException e = new DeepExProject.DuplicateDefinitionException("Duplicate Item Definition");
                    throw e;
                }
            }

            return false;
        }

        /// <summary>
        /// Accepts only positions of existing items, 0 to Count - 1; with 3 items, position 3
        /// returns false, and an empty list always returns false.
        /// </summary>
        public bool InsertItem<T>(List<T> listRef, IUniqueKey newItem, int position)
        {
            if (newItem == null) return false; //Null exception
            if (position > listRef.Count - 1) return false; //Index exception
            if (this.GetItemByTag<T>(listRef, newItem.getTag()) == null)
            {
                listRef.Insert(position, (T)newItem);
                if (useDictionary)
                {
                    dictionary.Add(newItem.getTag(), newItem);
                }
                return true;
            }
            else
            {
                DeepExProject.DuplicateDefinitionException e = new DeepExProject.DuplicateDefinitionException("Duplicate Item Definition");
                throw e;
            }
        }


        public Object GetFromDictionary(string tag)
        {
            if (dictionary != null)
            {
                if (dictionary.ContainsKey(tag)) return dictionary[tag];
                else return null;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// In dictionary mode the answer comes from the cache alone. Otherwise the list is scanned
        /// in order, and the first exact, case-sensitive tag match wins.
        /// </summary>
        public IUniqueKey GetItemByTag<T>(List<T> listRef, string tag)
        {
            if (useDictionary)
            {
                return (IUniqueKey)GetFromDictionary(tag);
            }

            if (listRef != null)
            {
                foreach (T e in listRef)
                {
                    IUniqueKey item = (IUniqueKey)e;
                    if (item.getTag() == tag)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns null for any index below 0 or past the last item.
        /// </summary>
        public IUniqueKey GetItemByIndex<T>(List<T> listRef, int index)
        {
            if (index < 0 ||
                index > listRef.Count - 1)
            {
                return null;
            }
            else
            {
                return (IUniqueKey)listRef[index];
            }
        }

        /// <summary>
        /// Static, and always scans the list; returns -1 when the list is null or no tag matches.
        /// </summary>
        public static int GetTagIndex<T>(List<T> listRef, string tag)
        {
            int result = -1;
            if (listRef != null)
            {
                for (int i = 0; i < listRef.Count; i++)
                {
                    if (((IUniqueKey)listRef[i]).getTag() == tag)
                    {
                        return i;
                    }

                }
            }
            return result;
        }

        /// <summary>
        /// Removes the cache entry first, then List.Remove deletes the first item equal to the one
        /// found.
        /// </summary>
        public bool RemoveItemByTag<T>(List<T> listRef, string tag)
        {
            if (listRef != null)
            {
                IUniqueKey item = this.GetItemByTag<T>(listRef, tag);
                if (item != null)
                {
                    if (useDictionary)
                    {
                        dictionary.Remove(item.getTag());
                    }
                    listRef.Remove((T)item);
                    return true;
                }
            }
            return false;
        }

        public bool RemoveItemByIndex<T>(List<T> listRef, int index)
        {
            if (listRef != null)
            {
                IUniqueKey item = this.GetItemByIndex<T>(listRef, index);
                if (item != null)
                {
                    if (useDictionary)
                    {
                        dictionary.Remove(item.getTag());
                    }
                    listRef.Remove((T)item);
                    return true;
                }
            }

            return false;
        }

       
        /// <summary>
        /// Picks items by tag membership and removes them by index, returning how many were
        /// removed. With tags A, B, C and TagList [B], it removes B and returns 1 when
        /// KeepOnlyItemsInList is false; when it is true, it removes C then A and returns 2.
        /// </summary>
        public int RemoveItemsByList<T>(List<T> listRef, List<string> TagList, bool KeepOnlyItemsInList)
        {
            int counter = 0;
            List<int> indexList = new List<int>();

            // Walking from the end fills indexList in descending order, so each removal leaves the
            // earlier indices valid.
            for (int i = listRef.Count - 1; i >= 0; i--)
            {
                string tag = ((IUniqueKey)listRef[i]).getTag();

                if (TagList.Contains(tag))
                {
                    if (KeepOnlyItemsInList == false)
                    {
                        indexList.Add(i);
                    }
                }
                else
                {
                    if (KeepOnlyItemsInList == true)
                    {
                        indexList.Add(i);
                    }
                }

            }

            //Remove items from index in decreasing order
            foreach (int index in indexList)
            {
                this.RemoveItemByIndex<T>(listRef, index);
                counter++;
            }

            return counter;
        }

        /// <summary>
        /// Static; returns the tags in list order, with duplicates included.
        /// </summary>
        public static List<string> GetListOfTags<T>(List<T> listRef)
        {
            List<string> list = new List<string>();
            foreach (T item in listRef)
            {
                list.Add(((IUniqueKey)item).getTag());
            }
            return list;
        }

    }
}
