/*
 * One call-history entry built around a CDR, with a phone number, a direction and a contact that
 * can be set later. Through ICallerHistory only the start time is seen, and it is read from the
 * CDR on each access, so Starttime needs a non-null CDR.
 */
using System;
using AsteriskService.Services.DTO.Events;
using Communicator.Services.DTO;
using ViewModels.Globals;

namespace Models
{
    public interface ICallerHistory
    {
        DateTime Starttime { get; }
    }

    public class CallerHistory : ICallerHistory
    {
        public CallerHistory(CDR cdr, string phonenumber, CallDirection direction, IDataContext dataContext, bool enableCostWatchdog)
        {
            CDR = cdr;
            Phonenumber = phonenumber;
            Direction = direction;
        }

        public CDR CDR { get; }
        public string Phonenumber { get; }
        public CallDirection Direction { get; }
        public ContactElement ContactElement { get; set; }
        public DateTime Starttime => CDR.Starttime;
    }
}
