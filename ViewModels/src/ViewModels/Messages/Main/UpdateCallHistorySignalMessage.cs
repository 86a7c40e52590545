/*
 * Carries one flag; the tests expect it to be true after an ended call is recorded.
 */
namespace ViewModels.Messages.Main
{
    public class UpdateCallHistorySignalMessage
    {
        public UpdateCallHistorySignalMessage(bool update)
        {
            Update = update;
        }

        public bool Update { get; }
    }
}
