using AsteriskService.Services.Contracts.Callback;
using AsteriskService.Services.DTO.Events;
using Communicator.Services.DTO;
using GalaSoft.MvvmLight.Messaging;
using Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using ViewModels.Globals;
using ViewModels.Messages.Main;

namespace ViewModels.Handlers.Asterisk
{
    public class LocalCallHistoryHandler : IHandler
    {
        private static string NOANSWER = "NO ANSWER";
        private static string ANSWERED = "ANSWERED";
        private readonly IDataContext DataContext;
        private BaseAsteriskCallback _asteriskPhoneCallback;
        private IGlobalProperty GlobalProperty;
        private List<CallEvent> callEvents;
        private int _id = int.MaxValue;
        private Timer _timer;
        public LocalCallHistoryHandler(IDataContext dataContext, BaseAsteriskCallback asteriskPhoneCallback, IGlobalProperty globalProperty)
        {
            GlobalProperty = globalProperty;
            DataContext = dataContext;
            _asteriskPhoneCallback = asteriskPhoneCallback;
            callEvents = new List<CallEvent>();
        }
        public void Start()
        {
            SubscribeToEvents();
            StartEventCleaner();
        }
        public void CallEvent(CallEvent obj)
        {
            lock (callEvents)
                callEvents.Add(obj);
#if DEBUG
            if(callEvents.Count % 100 == 0)
            {
                System.Diagnostics.Debug.WriteLine("CallEvents: " + callEvents.Count.ToString());
            }
#endif
        }
        public void EndEvent(EndEvent obj)
        {
            lock (callEvents)
            {
                try
                {
                    List<CallEvent> events = callEvents
                                                .Where(c => (c.Channel == obj.Channel || c.OtherChannel == obj.Channel)
                                                        && c.CallType != SpeakingEnum.EndCall)
                                                .ToList();
                    if (events.Any(x => x.CallType == SpeakingEnum.StartCall))
                    {
                        if (events.Count == 1 && callEvents.Any(x => x.CallType == SpeakingEnum.Transfer && x.Channel == events.First().OtherChannel))
                        {
                        }
                        else
                        {
                            events = events.Where(x => x.Channel == obj.Channel && x.OtherChannel != null).ToList();
                            if (events.Any())
                            {
                                CallerHistory callerHistory = CreateCallerHistory(obj, events);
                                callerHistory.ContactElement = DataContext.ContactElements
                                                                         .Where(x => (x is EmployeeElement)
                                                                                  && x.Phones.Any(p => p.Extension == callerHistory.Phonenumber)).FirstOrDefault() as EmployeeElement;
                                DataContext.LocalCallHistory.Add(callerHistory);
                                Messenger.Default.Send(new UpdateCallHistorySignalMessage(true));
                            }
                            foreach (CallEvent item in events)
                            {
                                callEvents.Remove(item);
                            }
                        }
                    }

                }
                catch (Exception ex) { Helpers.Logger.LogError(ex, "EndEvent(EndEvent obj)"); }
            }
            UpdateListFromDate(DateTime.Now.AddMinutes(-10));
        }

        private string GetCallStatus(List<CallEvent> events)
        {
            string status = NOANSWER;
            if (events.Any(x => x.CallType == SpeakingEnum.StartCall))
            {
                if (events.Any(x => x.CallType == SpeakingEnum.Ringing))
                {
                    status = ANSWERED;
                }
                else if (events.Count == 1 && events.First().Direction == CallDirection.Out)
                {
                    status = ANSWERED;
                }
            }
            return status;
        }
        private void SubscribeToEvents()
        {
            _asteriskPhoneCallback.AddHandler<EndEvent>(this.EndEvent);
            _asteriskPhoneCallback.AddHandler<CallEvent>(this.CallEvent);
        }
        public void UpdateListFromDate(DateTime time)
        {
            try
            {
                foreach (ICallerHistory item in DataContext.LocalCallHistory.Where(x => time > x.Starttime).ToList())
                {
                    DataContext.LocalCallHistory.Remove(item);
                }
            }
            catch (Exception ex)
            {
                Helpers.Logger.LogError(ex, "UpdateListFromDate(DateTime time)");
            }
        }

        private CallerHistory CreateCallerHistory(EndEvent obj, List<CallEvent> events)
        {
            bool enableCostWatchdog = !GlobalProperty.HaveAccess(Functions.Admin_Log_KostenWatchdog);
            string from = obj.Direction == CallDirection.In ? obj.OtherNumber : (obj.Extension == null ? obj.Number : obj.Extension);
            string to = obj.Direction == CallDirection.In ? (obj.Extension == null ? obj.Number : obj.Extension) : obj.OtherNumber;
            string status = GetCallStatus(events);
            var cdr = new CDR()
            {
                ID = _id--,
                CompanyID = obj.CompanyID,
                Endtime = obj.Timestamp,
                Starttime = events.First().Timestamp,
                From = from,
                FromSubscriber = obj.Direction == CallDirection.In ? obj.OtherName : obj.Name,
                To = to,
                Status = status,
                ToSubscriber = obj.Direction == CallDirection.In ? obj.Name : obj.OtherName,
            };
            return new CallerHistory(cdr, from, obj.Direction, DataContext, enableCostWatchdog);
        }

        private void Unsubscribe()
        {
            if (_asteriskPhoneCallback is not null)
            {
                _asteriskPhoneCallback.RemoveHandler<EndEvent>(this.EndEvent);
                _asteriskPhoneCallback.RemoveHandler<CallEvent>(this.CallEvent);
            }
        }
        public void Dispose()
        {
            Unsubscribe();
            if (_timer is not null)
            {
                _timer.Stop();
                _timer.Dispose();
                _timer = null;
            }
        }

        private void StartEventCleaner()
        {
            if(_timer is null)
            {
                _timer = new Timer(TimeSpan.FromMinutes(10).TotalMilliseconds);
                _timer.Elapsed += Timer_Elapsed;
            }
            _timer.Stop();
            _timer.Start();
        }
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            System.Diagnostics.Debug.WriteLine("Callevents: " + callEvents.Count.ToString());
            lock (callEvents)
                callEvents.RemoveAll(x => x.Timestamp < DateTime.Now.AddMinutes(-10));
            System.Diagnostics.Debug.WriteLine("Callevents: " + callEvents.Count.ToString());
        }
    }
}
