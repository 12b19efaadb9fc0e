/*
 * Internal controller that joins IQuitReactorController with IDisposable, adding nothing else.
 */
using System;

namespace Prisarix.CadInterop.Reactors.ApplicationReactors
{
    interface IQuitReactorControllerInternal : IQuitReactorController, IDisposable
    {
    }
}
