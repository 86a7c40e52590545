// Stand-in for the communicator data server's contracts, which are not available here.
using System;

namespace Communicator.Services.DTO
{
    public class CDR
    {
        public int ID { get; set; }
        public int CompanyID { get; set; }
        public DateTime Starttime { get; set; }
        public DateTime Endtime { get; set; }
        public string From { get; set; }
        public string FromSubscriber { get; set; }
        public string To { get; set; }
        public string ToSubscriber { get; set; }
        public string Status { get; set; }
    }
}

namespace Communicator.Services.Contracts
{
    public interface ICommunicatorDataService { }

    /// <summary>Plain stand-in for the data server's client, for the program to hand in.</summary>
    public class CommunicatorDataService : ICommunicatorDataService { }
}
