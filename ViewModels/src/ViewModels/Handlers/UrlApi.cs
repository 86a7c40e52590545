/*
 * A WCF web service. Each GET operation is named after its method, takes its parameters from the
 * query string, calls one static hook and returns that hook's bool as JSON. The hooks must be
 * assigned before requests arrive; a hook that is still null makes its operation throw inside the
 * request.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace ViewModels.Handlers
{
    /// <summary>The URL API that other programs call, e.g. GET /CallNumber?number=200; each operation calls its hook.</summary>
    [ServiceContract]
    public class UrlApi
    {
        /// <summary>
        /// Static, so every service instance the host creates calls the same hooks; assigning a
        /// hook replaces it for all requests.
        /// </summary>
        public static Func<string, bool> onCallNumber;
        public static Func<bool> onAnswerCall;
        public static Func<bool> onDNDOn;
        public static Func<bool> onDNDOff;
        public static Func<bool> onHangupCall;
        public static Func<string, string, int, bool> onQueueIn;
        public static Func<string, string, bool> onQueueOut;
        public static Func<string, bool> onTransfer;

        [OperationContract, WebGet(ResponseFormat = WebMessageFormat.Json)]
        public bool CallNumber(string number) => onCallNumber(number);

        [OperationContract, WebGet(ResponseFormat = WebMessageFormat.Json)]
        public bool AnswerCall() => onAnswerCall();

        [OperationContract, WebGet(ResponseFormat = WebMessageFormat.Json)]
        public bool DNDOn() => onDNDOn();

        [OperationContract, WebGet(ResponseFormat = WebMessageFormat.Json)]
        public bool DNDOff() => onDNDOff();

        [OperationContract, WebGet(ResponseFormat = WebMessageFormat.Json)]
        public bool HangupCall() => onHangupCall();

        /// <summary>
        /// For example, QueueIn?queue=600&amp;extension=203&amp;priority=2 gives onQueueIn("600",
        /// "203", 2); priority must parse as an int.
        /// </summary>
        [OperationContract, WebGet(ResponseFormat = WebMessageFormat.Json)]
        public bool QueueIn(string queue, string extension, int priority) => onQueueIn(queue, extension, priority);

        [OperationContract, WebGet(ResponseFormat = WebMessageFormat.Json)]
        public bool QueueOut(string queue, string extension) => onQueueOut(queue, extension);

        [OperationContract, WebGet(ResponseFormat = WebMessageFormat.Json)]
        public bool Transfer(string number) => onTransfer(number);
    }
}
