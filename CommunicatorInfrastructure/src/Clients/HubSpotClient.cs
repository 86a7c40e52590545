/*
 * Looks up a contact URL for a company and phone number through the gateway's HubSpot route. It
 * returns the response body as text, or null when the status is not successful.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Communicator.Infrastructure.Interfaces.Clients;
using Microsoft.Extensions.Configuration;

namespace Communicator.Infrastructure.Clients
{
    public class HubSpotClient : IHubSpotClient
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        public HubSpotClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // The setting is concatenated as is, so a missing GatewayURL leaves the bare relative
            // path "/HubSpot".
            apiUrl = configuration["GatewayURL"] + "/HubSpot";
        }

        public async Task<string> GetContactURL(int companyId, string phoneNumber)
        {
            var response = await client.GetAsync($"{apiUrl}/v1/Contacts/{companyId}/{phoneNumber}");

            if (!response.IsSuccessStatusCode)
            {
                return null;
            }

            return await response.Content.ReadAsStringAsync();
        }
    }
}
