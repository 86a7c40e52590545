/*
 * An empty state object that ChangeStateMessage carries.
 */
namespace Models.State
{
    public class ParameterState { }
}
