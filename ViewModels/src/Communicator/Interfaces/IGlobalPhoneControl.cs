/*
 * The phone commands callers can send; each reports its outcome as a bool.
 */
namespace Communicator.Interfaces
{
    public interface IGlobalPhoneControl
    {
        bool MakeCall(string number);
        bool AnswerCall();
        bool SetDndOnDefaultExtension(bool on);
        bool HangUpCall(string channel);
        bool AddMemberToQueue(string queue, string extension, int priority);
        bool TransferCall(string number);
    }
}
