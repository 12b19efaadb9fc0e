/*
 * Internal controller that joins IDocManagerReactorController with IDisposable, adding nothing
 * else.
 */
using System;

namespace Prisarix.CadInterop.Reactors.ApplicationReactors
{
    interface IDocManagerReactorControllerInternal : IDocManagerReactorController, IDisposable
    {
    }
}
