/*
 * Exposes phone control over HTTP by hosting the UrlApi service in a WCF WebServiceHost. WCF
 * creates the UrlApi instances from the type, so StartHostAsync gives them this handler's methods
 * through static delegate fields on UrlApi before opening the host. Each handler method passes the
 * request to IGlobalPhoneControl or the queue data in IGlobalProperty. It turns any exception into
 * a logged error and a false result, so a failed request never throws back into the service. Stop
 * closes the host if it is open.
 */
using Communicator.Commands;
using Communicator.Interfaces;
using Helpers;
using Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using ViewModels.Globals;

namespace ViewModels.Handlers
{
    public class WebServiceHostHandler
    {
        public WebServiceHostHandler(IGlobalProperty globalProperty, IGlobalPhoneControl globalPhoneControl)
        {
            GlobalProperty = globalProperty;
            GlobalPhoneControl = globalPhoneControl;
        }

        public IGlobalProperty GlobalProperty { get; private set; }
        public IGlobalPhoneControl GlobalPhoneControl { get; private set; }
        public WebServiceHost Host { get; private set; }

        public Task StartHostAsync()
        {
            // Opening the host runs on a thread-pool thread, so the caller is not blocked while
            // WCF sets up its endpoint.
            return Task.Run(() =>
            {
                // A host that already exists is kept, so repeated calls do not open a second one.
                if (Host is not null) return;

                Host = new WebServiceHost(typeof(UrlApi));

                // The static delegates are assigned before Open, so any request that arrives once
                // the host is listening finds them set. Because they are static, creating another
                // handler and starting it after this host has been cleared points them at that
                // handler's methods instead.
                UrlApi.onCallNumber = CallNumber;
                UrlApi.onAnswerCall = AnswerCall;
                UrlApi.onDNDOn = DNDOn;
                UrlApi.onDNDOff = DNDOff;
                UrlApi.onHangupCall = OnHangupCall;
                UrlApi.onQueueIn = OnQueueIn;
                UrlApi.onQueueOut = OnQueueOut;
                UrlApi.onTransfer = OnTransfer;

                try
                {
                    Host.Open();
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex, "StartHostAsync()");
                    // Clearing Host after a failed Open lets a later StartHostAsync call try again
                    // from scratch.
                    Host = null;
                }
            });
        }

        public bool CallNumber(string number)
        {
            try
            {
                // A null or empty number returns false without a call attempt.
                if (!string.IsNullOrEmpty(number))
                {
                    return GlobalPhoneControl.MakeCall(number);
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "CallNumber(string number)");
            }
            return false;
        }

        public bool AnswerCall()
        {
            try
            {
                return GlobalPhoneControl.AnswerCall();
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "AnswerCall()");
            }
            return false;
        }

        public bool DNDOn()
        {
            try
            {
                // DNDOn and DNDOff differ only in the flag they pass; both act on the default
                // extension and return its result.
                return GlobalPhoneControl.SetDndOnDefaultExtension(true);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "DNDOn()");
            }
            return false;
        } 

        public bool DNDOff()
        {
            try
            {
                return GlobalPhoneControl.SetDndOnDefaultExtension(false);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "DNDOff()");
            }
            return false;
        }

        public bool OnHangupCall()
        {
            try
            {
                if (GlobalProperty.SelectedContact is not null)
                {
                    // Takes the first talk item across all phones of the selected contact and
                    // hangs up that item's channel. With no selected contact or no active talk
                    // item, it returns false.
                    var channel = GlobalProperty.SelectedContact.Phones
                                                .SelectMany(p => p.TalkItems)
                                                .FirstOrDefault();
                    if (channel != null)
                    {
                        GlobalPhoneControl.HangUpCall(channel.Channel);
                        // True means only that the hang-up was requested; HangUpCall's own outcome
                        // is not checked.
                        return true;
                    }
                }
            }
            catch (Exception ex) { Logger.LogError(ex, "OnHangupCall()"); }
            return false;
        }

        public bool OnQueueIn(string queueNumber, string extension, int priority)
        {
            try
            {
                // The queue must exist in the current data context under that name, or the request
                // returns false before anything is changed. Once the queue is found, true is
                // returned whatever AddMemberToQueue does.
                var queue = GlobalProperty.CurrentContext.DataContext.QueueElements.FirstOrDefault(q => q.Name == queueNumber);

                if (queue != null)
                {
                    GlobalPhoneControl.AddMemberToQueue(queueNumber, extension, priority);
                    return true;
                }
            }
            catch (Exception ex) { Logger.LogError(ex, "OnQueueIn(string queueNumber, string extension, int priority)"); }
            return false;
        }

        public bool OnQueueOut(string queueNumber, string extension)
        {
            try
            {
                var queue = GlobalProperty.CurrentContext.DataContext.QueueElements.FirstOrDefault(q => q.Name == queueNumber);

                if (queue is not null)
                {
                    // Only QueueAgent members of the queue are searched for the extension. The
                    // agent is removed through the queue object, and a missing agent returns
                    // false.
                    var member = ClassConverter.Cast<List<QueueAgent>>(queue.QueueAgentsGroup.AllMembers.Where(m => m is QueueAgent)).FirstOrDefault(q => q.Extension == extension);
                    if (member is not null)
                    {
                        queue.RemoveQueueAgent(member);
                        return true;
                    }
                }
            }
            catch (Exception ex) { Logger.LogError(ex, "OnQueueOut(string queueNumber, string extension)");  }
            return false;
        }

        public bool OnTransfer(string number)
        {
            try
            {
                // A selected contact is required as a precondition, but the transfer itself only
                // passes the number to TransferCall and reports true without checking its result.
                if (GlobalProperty.SelectedContact is not null)
                {
                    GlobalPhoneControl.TransferCall(number);
                    return true;
                }
            }
            catch (Exception ex) { Logger.LogError(ex, "OnTransfer(string number)"); }
            return false;
        }

        public void Stop()
        {
            // Close is called only on an opened host, so calling Stop before a successful start,
            // or twice, does nothing.
            if (Host is not null && Host.State == CommunicationState.Opened)
            {
                Host.Close();
            }
        }
    }
}
