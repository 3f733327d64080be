using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Architecture
{
    public interface IStockBase<out TStockEntry>
    {
        /// <summary>
        /// The entry with that ID, case-insensitive, else default; a miss is logged as an error when asked to.
        /// </summary>
        TStockEntry GetLibraryEntryByIDOrDefault(string id, bool logErrorIfNotFound = true);

        IEnumerable<TStockEntry> GetStockEntries();
    }

    public class StockBase<T> : ScriptableObject, IStockBase<T> where T : StockEntryBase
    {
        public List<T> Entries = new List<T>();

        public T GetLibraryEntryByIDOrDefault(string id, bool logErrorIfNotFound = true)
        {
            T foundEntry = Entries.FirstOrDefault(e => string.Equals(e.GetID(), id, StringComparison.OrdinalIgnoreCase));

            if (foundEntry == null && logErrorIfNotFound)
            {
                Debug.LogError("No entry with the ID " + id + " in " + name);
            }

            return foundEntry;
        }

        public IEnumerable<T> GetStockEntries()
        {
            return Entries;
        }
    }

    [Serializable]
    public class StockEntryBase : IId
    {
        public string ID;

        public string GetID()
        {
            return ID;
        }
    }
}
