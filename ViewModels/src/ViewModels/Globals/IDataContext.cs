/*
 * Shared data: contacts, local call history, queues and granted functions. The properties are
 * get-only, but the collections themselves can still change.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Models;

namespace ViewModels.Globals
{
    public interface IDataContext
    {
        ObservableCollection<ContactElement> ContactElements { get; }
        ObservableCollection<ICallerHistory> LocalCallHistory { get; }
        ObservableCollection<QueueElement> QueueElements { get; }
        List<Functions> Functions { get; }
    }
}
