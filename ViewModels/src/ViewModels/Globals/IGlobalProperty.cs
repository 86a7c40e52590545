/*
 * Selected contact, current Context and access checks. The JsonStringEnumConverter makes Functions
 * values appear in JSON as names, not numbers.
 */
using System.Text.Json.Serialization;
using Models;

namespace ViewModels.Globals
{
    public interface IGlobalProperty
    {
        ContactElement SelectedContact { get; set; }
        Context CurrentContext { get; }
        bool HaveAccess(Functions function);
    }

    public class Context
    {
        public IDataContext DataContext { get; set; }
    }

    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum Functions { Admin_Log_KostenWatchdog }
}
