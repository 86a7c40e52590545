// Stand-in for the Asterisk service's contracts (events and callback) and for the Asterisk server,
// which are not available here.
using System;
using System.Collections.Generic;
using System.Linq;

namespace AsteriskService.Services.DTO.Events
{
    public enum SpeakingEnum { StartCall, Ringing, Transfer, EndCall }

    public enum CallDirection { In, Out }

    public class CallEvent
    {
        public string Channel { get; set; }
        public string OtherChannel { get; set; }
        public SpeakingEnum CallType { get; set; }
        public CallDirection Direction { get; set; }
        public DateTime Timestamp { get; set; }
    }

    public class EndEvent
    {
        public string Channel { get; set; }
        public CallDirection Direction { get; set; }
        public string Number { get; set; }
        public string Name { get; set; }
        public string Extension { get; set; }
        public string OtherNumber { get; set; }
        public string OtherName { get; set; }
        public int CompanyID { get; set; }
        public DateTime Timestamp { get; set; }
    }
}

namespace AsteriskService.Services.Contracts.Callback
{
    public class BaseAsteriskCallback
    {
        private readonly Dictionary<Type, List<Delegate>> handlers = new Dictionary<Type, List<Delegate>>();

        public void AddHandler<T>(Action<T> handler)
        {
            lock (handlers)
            {
                if (!handlers.TryGetValue(typeof(T), out var list))
                    handlers[typeof(T)] = list = new List<Delegate>();
                list.Add(handler);
            }
        }

        public void RemoveHandler<T>(Action<T> handler)
        {
            lock (handlers)
            {
                if (handlers.TryGetValue(typeof(T), out var list))
                    list.Remove(handler);
            }
        }

        /// <summary>The entry through which the Asterisk server delivers an event to the handlers of its type.</summary>
        public void OnEvent(object asteriskEvent)
        {
            List<Delegate> targets;
            lock (handlers)
            {
                if (!handlers.TryGetValue(asteriskEvent.GetType(), out var list)) return;
                targets = list.ToList();
            }
            foreach (var handler in targets)
                handler.DynamicInvoke(asteriskEvent);
        }
    }
}

namespace AsteriskService
{
    /// <summary>Stand-in for the Asterisk server: it records and prints each command it is given.</summary>
    public class AsteriskServer
    {
        public List<string> Commands { get; } = new List<string>();

        public bool Execute(string action, params object[] args)
        {
            var command = string.Join(" ", new object[] { action }.Concat(args));
            lock (Commands) Commands.Add(command);
            Console.WriteLine("Asterisk: " + command);
            return true;
        }
    }
}
