/*
 * Something that is started by Start and ended by Dispose.
 */
using System;

namespace ViewModels.Handlers
{
    public interface IHandler : IDisposable
    {
        void Start();
    }
}
