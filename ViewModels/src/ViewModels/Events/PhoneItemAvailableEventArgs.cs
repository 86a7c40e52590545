/*
 * Carries the details of an available phone item to event subscribers: its origin, the caller's
 * phone and name, the own phone and name, and a caller ID.
 */
using System;

namespace ViewModels.Events
{
    public class PhoneItemAvailableEventArgs : EventArgs
    {
        public PhoneItemOrigin Origin { get; }

        public string CallerPhone { get; }
        public string CallerName { get; }

        public string OwnPhone { get; }
        public string OwnName { get; }

        /// <summary>
        /// CallerId is the only settable property, so a subscriber can change it after
        /// construction; the constructor fixes the others.
        /// </summary>
        public string CallerId { get; set; }

        public PhoneItemAvailableEventArgs(PhoneItemOrigin origin, string callerPhone, string callerName, string ownPhone, string ownName, string callerId)
        {
            Origin = origin;
            CallerPhone = callerPhone;
            CallerName = callerName;
            OwnPhone = ownPhone;
            OwnName = ownName;
            CallerId = callerId;
        }
    }
}
