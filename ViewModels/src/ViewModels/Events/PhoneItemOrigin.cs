/*
 * Marks a phone item as incoming or outgoing.
 */
namespace ViewModels.Events
{
    public enum PhoneItemOrigin { Incoming, Outgoing }
}
