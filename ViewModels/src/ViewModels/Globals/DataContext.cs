/*
 * Load builds the instance by deserializing DataContext.json from the program's base directory,
 * and it throws if the file is missing or is not valid JSON. The collections start empty, so a
 * property absent from the file stays empty. LocalCallHistory has no setter, so the file never
 * fills it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Text.Json;
using Models;

namespace ViewModels.Globals
{
    /// <summary>What the server hands the client at login: contacts, queues and the user's functions, read from DataContext.json.</summary>
    public class DataContext : IDataContext
    {
        public ObservableCollection<ContactElement> ContactElements { get; set; } = new ObservableCollection<ContactElement>();
        public ObservableCollection<ICallerHistory> LocalCallHistory { get; } = new ObservableCollection<ICallerHistory>();
        public ObservableCollection<QueueElement> QueueElements { get; set; } = new ObservableCollection<QueueElement>();
        public List<Functions> Functions { get; set; } = new List<Functions>();

        public static DataContext Load()
        {
            return JsonSerializer.Deserialize<DataContext>(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DataContext.json")));
        }
    }
}
