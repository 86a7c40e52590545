/*
 * Keeps the selected contact and wraps the data context in a Context. HaveAccess is true only when
 * the function is in that context's Functions list.
 */
using Models;

namespace ViewModels.Globals
{
    public class GlobalProperty : IGlobalProperty
    {
        public GlobalProperty(IDataContext dataContext)
        {
            CurrentContext = new Context { DataContext = dataContext };
        }

        public ContactElement SelectedContact { get; set; }
        public Context CurrentContext { get; }

        public bool HaveAccess(Functions function) => CurrentContext.DataContext.Functions.Contains(function);
    }
}
