/*
 * Internal context menu that adds disposal and a Detach call returning a native-sized unsigned
 * value.
 */
using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.EditorContextMenu;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface IContextMenuInternal : IContextMenu, IDisposable
{
    nuint Detach();
}
