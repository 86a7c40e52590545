using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using ResellerSystem.Contracts.DTOs;

namespace Communicator.Infrastructure.Interfaces.Clients
{
    /// <summary>
    /// Implementations report failures through the response DTO's error, not through exceptions.
    /// </summary>
    public interface IResellerMobileClient
    {
        /// <summary>
        /// Trae los datos del mobile de un reseller.
        /// </summary>
        /// <param name="wlOperatorId">White Label operator id.</param>
        /// <param name="companyId">Current company Id.</param>
        Task<ResponseDTO<List<ResellerMobileDTO>>> GetResellerMobiles(int wlOperatorId, int companyId);
    }
}
