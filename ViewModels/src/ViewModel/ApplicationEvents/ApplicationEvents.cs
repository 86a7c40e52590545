/*
 * Two message types with no data; only their type matters.
 */
namespace ViewModel.ApplicationEvents
{
    public class ForceMainWindowInFrontMessage { }

    public class ForceOverviewWindowInFrontMessage { }
}
