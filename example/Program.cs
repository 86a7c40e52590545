/*
 * Console run of the program. It builds the main view model through ViewModelLocator and asks the
 * two gateway clients about companyId (args[0]), a phone number (args[1]) and wlOperatorId
 * (args[2]). It prints their answers, reports the URL API state and waits for Enter before
 * Cleanup. A missing or non-numeric argument throws only after the view model has started.
 */
using System;
using System.Linq;
using System.Net.Http;
using Communicator.Infrastructure.Clients;
using Microsoft.Extensions.Configuration;
using ViewModels.Locator;

namespace Example
{
    /// <summary>Does the host's part: starts the view models, asks the gateway, and runs until Enter.
    /// Arguments: companyId phoneNumber wlOperatorId.</summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var viewModel = new ViewModelLocator().MainWindowViewModel;
            var settings = System.Configuration.ConfigurationManager.AppSettings;
            // The clients take an IConfiguration, so the app settings are copied into an in-memory
            // one from which they can read keys such as GatewayURL.
            var configuration = new ConfigurationBuilder().AddInMemoryCollection(settings.AllKeys.ToDictionary(key => key, key => settings[key])).Build();
            int companyId = int.Parse(args[0]), wlOperatorId = int.Parse(args[2]);
            var client = new HttpClient();
            try
            {
                var link = new HubSpotClient(client, configuration).GetContactURL(companyId, args[1]).Result;
                Console.WriteLine("HubSpot contact link: " + (link ?? "(none)"));
            }
            catch (Exception ex)
            {
                // A failure from .Result arrives as an AggregateException; GetBaseException gives
                // the innermost error.
                Console.WriteLine("HubSpot contact link failed: " + ex.GetBaseException().Message);
            }
            // No try here: the tests expect errors, even an unreachable gateway, to come back in
            // Error with code -1.
            var mobiles = new ResellerMobileClient(client, configuration).GetResellerMobiles(wlOperatorId, companyId).Result;
            if (mobiles.Error is not null)
                Console.WriteLine($"Reseller mobiles: error {mobiles.Error.Code}: {mobiles.Error.Message}");
            foreach (var mobile in mobiles.Data ?? new())
                Console.WriteLine($"Reseller mobile: {mobile.Name} {mobile.Number}");

            // Host is read only after the start has finished; null means the URL API could not
            // open.
            viewModel.UrlApiStarted.Wait();
            var host = viewModel.WebServiceHostHandler.Host;
            Console.WriteLine(host is null ? "URL API did not start; press Enter to end." : $"URL API {host.State} at {host.BaseAddresses[0]}; press Enter to end.");
            Console.ReadLine();
            viewModel.Cleanup();
        }
    }
}
