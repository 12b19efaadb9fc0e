/*
 * Returns the native CAD window handle as an IntPtr.
 */
using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Services
{
    interface ICadWindowManager
    {
        [UsedImplicitly]
        IntPtr GetCadWindowHandler();
    }
}
