/*
 * Contract for looking up a contact URL by company and phone number.
 */
using System.Threading.Tasks;

namespace Communicator.Infrastructure.Interfaces.Clients
{
    public interface IHubSpotClient
    {
        Task<string> GetContactURL(int companyId, string phoneNumber);
    }
}
