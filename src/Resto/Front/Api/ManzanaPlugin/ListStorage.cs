/*
 * Keeps records in memory, loaded once from a JSON file in the constructor and written back only
 * by Save. Changes from AddData, RemoveData or from editing a returned record are lost unless Save
 * follows. Every access locks one shared object, but the records handed out are the live
 * instances.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace Resto.Front.Api.ManzanaPlugin
{
    /// <summary>
    /// Список записей по заказам, хранимый в JSON-файле
    /// </summary>
    public class ListStorage<T> where T : ManzanaData
    {
        private readonly string fileName;
        private readonly List<T> data;
        private readonly object sync = new object();

        public ListStorage(string fileName)
        {
            this.fileName = fileName;
            // A missing file, or a file holding JSON null, starts an empty list; malformed content
            // throws here.
            data = File.Exists(fileName) ? JsonConvert.DeserializeObject<List<T>>(File.ReadAllText(fileName)) ?? new List<T>() : new List<T>();
        }

        public T GetData(Guid orderId)
        {
            // When AddData was called with replace false, the list can hold duplicates, and this
            // returns the earliest one added.
            lock (sync)
                return data.FirstOrDefault(a => a.orderId == orderId);
        }

        /// <summary>
        /// Добавить запись; replace заменяет уже имеющуюся запись того же заказа
        /// </summary>
        public void AddData(T item, bool replace)
        {
            lock (sync)
            {
                if (replace)
                    data.RemoveAll(a => a.orderId == item.orderId);
                data.Add(item);
            }
        }

        public void RemoveData(Guid orderId)
        {
            lock (sync)
                data.RemoveAll(a => a.orderId == orderId);
        }

        public List<T> GetAllData()
        {
            lock (sync)
                return data.ToList();
        }

        public void Save()
        {
            lock (sync)
                File.WriteAllText(fileName, JsonConvert.SerializeObject(data, Formatting.Indented));
        }
    }
}
