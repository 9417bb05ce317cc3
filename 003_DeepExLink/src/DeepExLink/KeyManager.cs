/*
 * Hands out names and tags from one shared counter, building each from a prefix and the index
 * through Utilities.Tags.getTagForIndex. Tags use SufixCounterDigits, while names use a digit
 * count of 1.
 */
using System;

namespace DeepExLink
{
    public class KeyManager
    {
        public int autoCounter = 1;
        public string KeyPrefix = "GENERIC_ITEM_";
        public string NamePrefix = "Item ";
        public int SufixCounterDigits = 4;

        public void ResetCounter()
        {
            autoCounter = 1;
        }

        public int PeekNextIndex()
        {
            return autoCounter;
        }

        public void SetNextIndex(int val)
        {
            autoCounter = val;
        }

        /// <summary>
        /// The name and tag come from the same counter value before it advances; with the counter
        /// at 5, the item gets index 5 for both and the counter becomes 6.
        /// </summary>
        public void SetNextNameAndTagTo(IUniqueKey item)
        {
            item.setName(getNameForIndex(autoCounter));
            item.setTag(getTagForIndex(autoCounter));
            autoCounter++;
        }

        private string getNextAutoTag()
        {
            string tag = Utilities.Tags.getTagForIndex(KeyPrefix, autoCounter, SufixCounterDigits);
            this.autoCounter++;
            return tag;
        }

        public string getNameForIndex(int index)
        {
            var name = Utilities.Tags.getTagForIndex(this.NamePrefix, index, 1);
            return name;
        }

        public String getTagForIndex(int index)
        {
            var key = Utilities.Tags.getTagForIndex(this.KeyPrefix, index, this.SufixCounterDigits);
            return key;
        }
    }
}
