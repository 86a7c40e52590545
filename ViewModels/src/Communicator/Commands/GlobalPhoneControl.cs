/*
 * Turns each phone command into one AsteriskServer.Execute call, made of an action name followed
 * by its arguments, and passes back the bool that Execute returns. Making, answering, DND and
 * transfer act on the extension from the OwnExtension app setting. Hangup and queue calls use only
 * the channel, queue or extension passed in.
 */
using System.Configuration;
using AsteriskService;
using Communicator.Interfaces;

namespace Communicator.Commands
{
    /// <summary>Sends the phone commands of the user's own extension (setting "OwnExtension") to the Asterisk server.</summary>
    public class GlobalPhoneControl : IGlobalPhoneControl
    {
        private readonly AsteriskServer server;
        /// <summary>
        /// Read when the instance is built; a missing key gives null, and Execute then receives
        /// that null as it is.
        /// </summary>
        private readonly string ownExtension = ConfigurationManager.AppSettings["OwnExtension"];

        public GlobalPhoneControl(AsteriskServer server)
        {
            this.server = server;
        }

        public bool MakeCall(string number) => server.Execute("Originate", ownExtension, number);
        public bool AnswerCall() => server.Execute("Answer", ownExtension);
        public bool SetDndOnDefaultExtension(bool on) => server.Execute("DND", ownExtension, on ? "on" : "off");
        public bool HangUpCall(string channel) => server.Execute("Hangup", channel);
        public bool AddMemberToQueue(string queue, string extension, int priority) => server.Execute("QueueAdd", queue, extension, priority);
        public bool TransferCall(string number) => server.Execute("Redirect", ownExtension, number);
    }
}
