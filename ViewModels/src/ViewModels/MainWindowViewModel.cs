/*
 * Builds the main view model's parts in order: the translation for the Language setting, then two
 * handlers that are started once the array exists, then the URL API host. The host's start is not
 * awaited; its task is kept in UrlApiStarted. Cleanup disposes the handlers and then stops the
 * host.
 */
using System.Configuration;
using System.Threading.Tasks;
using AsteriskService.Services.Contracts.Callback;
using Communicator.Interfaces;
using Communicator.Services.Contracts;
using GalaSoft.MvvmLight;
using ViewModels.Globals;
using ViewModels.Handlers;
using ViewModels.Handlers.Asterisk;
using ViewModels.Localisations;

namespace ViewModels
{
    public class MainWindowViewModel : ViewModelBase
    {
        private readonly IHandler[] handlers;

        public MainWindowViewModel(IDataContext dataContext, IGlobalProperty globalProperty, IGlobalPhoneControl globalPhoneControl,
            BaseAsteriskCallback asteriskCallback, ICommunicatorDataService dataService)
        {
            Translation = new Translation(ConfigurationManager.AppSettings["Language"]);
            // A missing or non-integer CompanyID setting makes int.Parse throw, so no view model
            // is built.
            handlers = new IHandler[]
            {
                new LocalCallHistoryHandler(dataContext, asteriskCallback, globalProperty),
                new CallHistoryHandler(dataService, int.Parse(ConfigurationManager.AppSettings["CompanyID"])),
            };
            foreach (var handler in handlers)
                handler.Start();
            WebServiceHostHandler = new WebServiceHostHandler(globalProperty, globalPhoneControl);
            // Callers wait on this task before reading WebServiceHostHandler.Host, as Program and
            // the tests do.
            UrlApiStarted = WebServiceHostHandler.StartHostAsync();
        }

        public Translation Translation { get; }
        public WebServiceHostHandler WebServiceHostHandler { get; }
        public Task UrlApiStarted { get; }

        public override void Cleanup()
        {
            foreach (var handler in handlers)
                handler.Dispose();
            WebServiceHostHandler.Stop();
            base.Cleanup();
        }
    }
}
