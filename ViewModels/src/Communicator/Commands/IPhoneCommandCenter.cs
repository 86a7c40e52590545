/*
 * Declares phone operations that each target a phone by its IP address: placing, answering,
 * holding, rejecting and ending calls, checking the connection, and transfers (attended ones in
 * start, complete and cancel steps), each reporting success as a bool.
 */
namespace Communicator.Commands
{
    public interface IPhoneCommandCenter
    {
        bool MakeCall(string ipAddress, string number);
        bool HangUpCall(string ipAddress);
        bool AnswerCall(string ipAddress, bool headset);
        bool HoldCall(string ipAddress);
        bool RejectCall(string ipAddress);
        bool CheckConnection(string ipAddress);
        bool StartAttendedTransfer(string ipAddress, string number);
        bool CompleteAttendedTransfer(string ipAddress);
        bool CancelAttendedTransfer(string ipAddress);
        bool TransferCall(string ipAddress, string number);
    }
}
