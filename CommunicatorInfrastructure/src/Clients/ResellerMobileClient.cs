/*
 * Retrieves a reseller's mobile records for a white-label operator and company from the gateway's
 * Resellers route. It deserializes the JSON body into a response wrapper.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using CommonDTO;
using Communicator.Infrastructure.Interfaces.Clients;
using Microsoft.Extensions.Configuration;
using ResellerSystem.Contracts.DTOs;
using System.Net.Http.Json;

namespace Communicator.Infrastructure.Clients
{
    public class ResellerMobileClient : IResellerMobileClient
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        /// <inheritdoc cref="IResellerMobileClient"/>
        public ResellerMobileClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            apiUrl = configuration["GatewayURL"] + "/Resellers";
        }

        /// <inheritdoc cref="IResellerMobileClient.GetResellerMobiles(int, int)"/>
        public async Task<ResponseDTO<List<ResellerMobileDTO>>> GetResellerMobiles(int wlOperatorId, int companyId)
        {
            try
            {
                var response = await client.GetAsync($"{apiUrl}/v1/mobiles/{wlOperatorId}/{companyId}");
                // The body is parsed as JSON whatever the status code, so an error response whose
                // body fits the wrapper is returned as is.
                return await response.Content.ReadFromJsonAsync<ResponseDTO<List<ResellerMobileDTO>>>();
            } catch (Exception e)
            {
                // Network and JSON failures become a wrapper carrying error code -1 and the
                // exception message, so callers inspect the result instead of catching.
                return new ResponseDTO<List<ResellerMobileDTO>>(new ErrorDTO(-1, e.Message));
            }
        }
    }
}
