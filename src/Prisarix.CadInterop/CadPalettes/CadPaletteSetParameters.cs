using JetBrains.Annotations;

namespace Prisarix.CadInterop.CadPalettes;

[PublicAPI]
public sealed class CadPaletteSetParameters
{
    /// <summary>
    /// Default width = 200
    /// </summary>
    public int Width { get; set; } = 200;

    /// <summary>
    /// Default height = 400
    /// </summary>
    public int Height { get; set; } = 400;
    
    /// <summary>
    /// Default EnableHideButton = false
    /// </summary>
    public bool EnableHideButton { get; set; }
    
    /// <summary>
    /// Default EnableRolling = false
    /// </summary>
    public bool EnableRolling { get; set; }
    
    /// <summary>
    /// Default EnablePropertiesButton = false
    /// </summary>
    public bool EnablePropertiesButton { get; set; }
}
