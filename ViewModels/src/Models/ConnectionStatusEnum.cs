/*
 * The connection states that AsteriskStatusMessage carries.
 */
namespace Models
{
    public enum ConnectionStatusEnum { Disconnected, Connecting, Connected }
}
