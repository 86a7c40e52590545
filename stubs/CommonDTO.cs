// Stand-in for the company's shared DTO contracts (CommonDTO), which are not available here.
namespace CommonDTO
{
    public class ResponseDTO<T>
    {
        public ResponseDTO() { }

        public ResponseDTO(ErrorDTO error)
        {
            Error = error;
        }

        public T Data { get; set; }
        public ErrorDTO Error { get; set; }
    }

    public class ErrorDTO
    {
        public ErrorDTO(int code, string message)
        {
            Code = code;
            Message = message;
        }

        public int Code { get; }
        public string Message { get; }
    }
}

namespace ResellerSystem.Contracts.DTOs
{
    // Stand-in for the reseller system's contract of one mobile.
    public class ResellerMobileDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Number { get; set; }
    }
}
