/// <summary>
/// Names three communicator modes, Normal, Search and CDR, as fixed integers.
/// </summary>
public enum CommunicatorMode
{
    Normal = 0,
    Search = 1,
    CDR = 2,
}
