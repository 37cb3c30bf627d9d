using System.Collections;
using System.Collections.Specialized;
using SelroRex.Client.Scan;

namespace SelroRex.Client.Collections
{   
    /// <summary>
    /// Collection Class that stores string keys with an arraylist value. Keeps case while adding but case is not significant when accessing
    /// </summary>
    class ArrayListMap
    {

        /// <summary>
        /// Keys keep the casing they were added with, but lookups ignore case, so adding "Scan"
        /// after "scan" throws.
        /// </summary>
        private OrderedDictionary _dictionary = new OrderedDictionary(System.StringComparer.OrdinalIgnoreCase);
        
        /// <summary>
        /// private ordered dictionary to store values in the class
        /// </summary>
        private OrderedDictionary dictionary
        {
            get { return _dictionary; }
        } 

        /// <summary>
        /// key collection
        /// </summary>
        public ICollection Keys
        {
            get { return dictionary.Keys; }
        }

        /// <summary>
        /// value collection
        /// </summary>
        public ICollection Values
        {
            get { return dictionary.Values; }
        }

        /// <summary>
        /// overload to permit retriveing values using array index
        /// </summary>
        public ArrayList this[string key]
        {
            get { return (ArrayList)dictionary[key]; }
        }
       
        /// <summary>
        /// permits adding key-value pairs (arraylist) 
        /// </summary>
        public void Add(string key, ArrayList value)
        {
            dictionary.Add(key, value);
        }

        /// <summary>
        /// Remove an item based on its key
        /// </summary>
        public void Remove(string key)
        {
            dictionary.Remove(key);
        }

        /// <summary>
        /// inserts a key/pair at the first position in the list
        /// </summary>
        public void Prepend(string key, ArrayList settings)
        {
            dictionary.Insert(0, key, settings);
        }

        /// <summary>
        /// verfiy as to whether a key already exists in the collection
        /// </summary>
        public bool ContainsKey(string key)
        {
            return dictionary.Contains(key);
        }

        /// <summary>
        /// returns true if every setting in the arraylist paired with the key is enabled
        /// </summary>
        public bool IsKeyEnabled(string key)
        {
            // The key must exist, since a missing key yields null here. An empty list counts as
            // enabled.
            foreach (ScanSettings setting in this[key])
            {
                if (!setting.Enabled)
                    return false;
            }

            return true;
        } 

        
        /// <summary>
        /// returns true if every setting in the arraylist is enabled
        /// </summary>
        public static bool IsListEnabled(ArrayList settings)
        {
            foreach (ScanSettings setting in settings)
            {
                if (!setting.Enabled)
                    return false;
            }

            return true;
        } 

       /// <summary>
        /// returns true if every setting paired with every key is enabled
        /// </summary>
        public bool AreAllKeysEnabled()
        {
            foreach (string key in Keys)
            {
                if (!IsKeyEnabled(key))
                    return false;
            }

            return true;
        }
        /// <summary>
        /// move non-functioning drivers to the front of the list
        /// so that they are presented initially
        /// </summary>
        public void MoveDisabledKeysToFront()
        {
            // Enumerates a copy of the keys because Remove and Prepend change the dictionary,
            // which would invalidate an enumerator over Keys itself. Disabled keys are prepended
            // in their original order, so they end up reversed at the front: A(disabled), B,
            // C(disabled) becomes C, A, B.
            foreach (string key in new ArrayList(Keys))
            {
                if (!IsKeyEnabled(key))
                {
                    // Settings must be read before Remove, because the indexer returns null once
                    // the key is gone.
                    ArrayList settings = this[key];
                    // Prepend inserts at index 0 and throws if the key is still present, so the
                    // key has to be removed first.
                    Remove(key);
                    Prepend(key, settings);
                }
            }
        }

        /// <summary>
        /// comparer that ranks any string before any other object and
        /// falls back to the default comparer otherwise
        /// </summary>
        public class StringSafeComparer : IComparer
        {

            public int Compare(object x, object y)
            {
                // Only applies when exactly one argument is a string.
                if ((x is string) != (y is string))
                    return x is string ? -1 : 1;

                return Comparer.Default.Compare(x, y);
            }

        }

    }
}
