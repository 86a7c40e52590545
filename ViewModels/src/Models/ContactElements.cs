/*
 * Contacts, their phones and each phone's talk items, each level an ObservableCollection that
 * starts empty. The JsonDerivedType attribute lets JSON mark an EmployeeElement with the
 * discriminator "Employee", so it is read back as that subtype.
 */
using System.Collections.ObjectModel;
using System.Text.Json.Serialization;

namespace Models
{
    [JsonDerivedType(typeof(EmployeeElement), "Employee")]
    public class ContactElement
    {
        public string Name { get; set; }
        public ObservableCollection<PhoneElement> Phones { get; set; } = new ObservableCollection<PhoneElement>();
    }

    public class EmployeeElement : ContactElement { }

    public class PhoneElement
    {
        public string Extension { get; set; }
        public ObservableCollection<TalkItem> TalkItems { get; set; } = new ObservableCollection<TalkItem>();
    }

    public class TalkItem
    {
        public string Channel { get; set; }
    }
}
