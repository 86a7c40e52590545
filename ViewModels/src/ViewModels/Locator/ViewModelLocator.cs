/*
 * A static constructor registers the program's types in SimpleIoc.Default once per process. The
 * container builds each type on first request, resolves the constructor arguments from its
 * registrations and then hands back that same instance. As a result, every locator shares one view
 * model.
 */
using AsteriskService;
using AsteriskService.Services.Contracts.Callback;
using Communicator.Commands;
using Communicator.Interfaces;
using Communicator.Services.Contracts;
using GalaSoft.MvvmLight.Ioc;
using ViewModels.Globals;

namespace ViewModels.Locator
{
    /// <summary>The start: registers the program's shared instances once, so that every locator gives the same ones.</summary>
    public class ViewModelLocator
    {
        static ViewModelLocator()
        {
            // Registered as a factory, so DataContext.json is read on first request rather than
            // here.
            SimpleIoc.Default.Register<IDataContext>(DataContext.Load);
            SimpleIoc.Default.Register<IGlobalProperty, GlobalProperty>();
            SimpleIoc.Default.Register<AsteriskServer>();
            SimpleIoc.Default.Register<IGlobalPhoneControl, GlobalPhoneControl>();
            SimpleIoc.Default.Register<BaseAsteriskCallback>();
            SimpleIoc.Default.Register<ICommunicatorDataService, CommunicatorDataService>();
            SimpleIoc.Default.Register<MainWindowViewModel>();
        }

        public MainWindowViewModel MainWindowViewModel => SimpleIoc.Default.GetInstance<MainWindowViewModel>();
    }
}
