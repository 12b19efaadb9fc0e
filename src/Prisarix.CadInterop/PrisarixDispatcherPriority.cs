using JetBrains.Annotations;

namespace Prisarix.CadInterop;

[PublicAPI]
public enum PrisarixDispatcherPriority
{
    /// <summary>
    /// Low-priority background tasks. Task is executed when CAD application is idle state
    /// </summary>
    ApplicationIdle = 0,

    /// <summary>
    /// Normal priority for the task. Task is executed in LispDB inner scope
    /// </summary>
    Normal = 1,
    
    /// <summary>
    /// Task is executed immediately
    /// </summary>
    Send = 2,
}
