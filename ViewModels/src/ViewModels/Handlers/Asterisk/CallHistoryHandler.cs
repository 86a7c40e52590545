/*
 * Holds a data service and a company ID; once started, it runs a repeating timer that raises
 * Timer_Elapsed. Dispose stops and releases that timer.
 */
using AsteriskService.Services.Contracts.Callback;
using AsteriskService.Services.DTO.Events;
using Communicator.Services.Contracts;
using Models;
using System;
using System.Timers;
using ViewModel.Messenger;
using ViewModels.Globals;
using ViewModels.Messages;
using ViewModels.Messages.Main;

namespace ViewModels.Handlers.Asterisk
{
    public class CallHistoryHandler : IHandler
    {
        private readonly ICommunicatorDataService _dataService;
        private readonly int _companyID;
        private Timer _timer;

        public CallHistoryHandler(ICommunicatorDataService dataService, int companyID)
        {
            _dataService = dataService;
            _companyID = companyID;
        }

        public void Start() 
        {
            // Company ID 2386 gets a one-minute interval and every other ID gets fifteen minutes;
            // System.Timers.Timer repeats by default, so Elapsed fires once per interval until
            // stopped.
            if(_companyID == 2386)
            {
                _timer = new Timer(new TimeSpan(0, 1, 0).TotalMilliseconds);
            }
            else
            {
                _timer = new Timer(new TimeSpan(0, 15, 0).TotalMilliseconds);
            }
            _timer.Elapsed += Timer_Elapsed;
            _timer.Start();
        }

        private void Timer_Elapsed(object sender, ElapsedEventArgs e) { }

        public void Dispose()
        {
            // The timer only exists after Start, so calling Dispose without a prior Start has
            // nothing to release.
            if (_timer is not null)
            {
                _timer.Stop();
                _timer.Dispose();
            }
        }
    }
}
