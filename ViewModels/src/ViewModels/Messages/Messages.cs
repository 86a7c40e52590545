/*
 * Messenger payloads: a state change carrying a ParameterState, an Asterisk connection status with
 * a server string, and three empty messages whose type alone is the signal.
 */
using Models;
using Models.State;

namespace ViewModels.Messages
{
    public class ChangeStateMessage
    {
        public ChangeStateMessage(ParameterState parameterState)
        {
            ParameterState = parameterState;
        }

        public ParameterState ParameterState { get; }
    }

    public class AsteriskStatusMessage
    {
        public AsteriskStatusMessage(ConnectionStatusEnum status, string server)
        {
            Status = status;
            Server = server;
        }

        public ConnectionStatusEnum Status { get; }
        public string Server { get; }
    }

    public class SettingsChangedMessage { }

    public class UpdateMainElementMessage { }

    public class SwitchboardSelectedContactMessage { }
}
