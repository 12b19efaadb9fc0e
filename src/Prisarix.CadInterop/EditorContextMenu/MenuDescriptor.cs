using JetBrains.Annotations;

namespace Prisarix.CadInterop.EditorContextMenu;

/// <summary>
/// Provides the descriptor describing an instance of the context menu.
/// </summary>
[PublicAPI]
public sealed class MenuDescriptor
{
    internal MenuDescriptor(nint menuPtr)
    {
        Guard.ThrowIf.Argument.IsIntPtrZero(menuPtr);
        MenuPtr = menuPtr;
    }

    [UsedImplicitly]
    internal nint MenuPtr { get; }
}
