/*
 * Queues by name, each with an observable list of agents. RemoveQueueAgent takes out that exact
 * agent instance, matched by reference because QueueAgent does not override Equals.
 */
using System.Collections.ObjectModel;

namespace Models
{
    public class QueueElement
    {
        public string Name { get; set; }
        public QueueAgentsGroup QueueAgentsGroup { get; set; } = new QueueAgentsGroup();

        public void RemoveQueueAgent(QueueAgent agent)
        {
            QueueAgentsGroup.AllMembers.Remove(agent);
        }
    }

    public class QueueAgentsGroup
    {
        public ObservableCollection<QueueAgent> AllMembers { get; set; } = new ObservableCollection<QueueAgent>();
    }

    public class QueueAgent
    {
        public string Extension { get; set; }
    }
}
