/*
 * Wraps an IInputManager so callers can ask the user for points, angles, keywords, text, distances
 * and numbers, checking the prompt (and the document where one is taken) for null before
 * forwarding. Each request method opens a ClientCodeObservation.WaitForUserInput scope that stays
 * open until the forwarded call returns. The isCadContext flag fixed at construction is passed on
 * to the point, angle, keyword, integer and real requests. As a readonly ref struct it lives only
 * on the stack, and its internal Dispose does nothing.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Diagnostics;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Services;

[PublicAPI]
public readonly ref struct InputManager
{
    /// <summary>
    /// Rejects a null inputManager; isCadContext is stored once and cannot change for this
    /// instance.
    /// </summary>
    internal InputManager([NotNull] IInputManager inputManager, bool isCadContext)
    {
        Guard.ThrowIf.Argument.IsNull(inputManager);
        _inputManager = inputManager;
        _isCadContext = isCadContext;
    }

    [MustUseReturnValue]
    public bool TryGetPoint([NotNull] CadDocumentCookie document, CadPoint3D startPoint, [NotNull] string prompt, out CadPoint3D point, out MonitorData monitorData)
    {
        Guard.ThrowIf.Argument.IsNull(prompt);
        Guard.ThrowIf.Argument.IsNull(document);

        // The using declaration keeps the wait scope alive until the method returns, so it spans
        // the whole wait for the user's point.
        using var _ = ClientCodeObservation.WaitForUserInput();
        return _inputManager.TryGetPoint(document, startPoint, prompt, _isCadContext, out point, out monitorData);
    }

    [MustUseReturnValue]
    public bool TryGetPoint([NotNull] CadDocumentCookie document, [NotNull] string prompt, out CadPoint3D point, out MonitorData monitorData)
    {
        Guard.ThrowIf.Argument.IsNull(prompt);
        Guard.ThrowIf.Argument.IsNull(document);

        using var _ = ClientCodeObservation.WaitForUserInput();
        return _inputManager.TryGetPoint(document, prompt, _isCadContext, out point, out monitorData);
    }

    [MustUseReturnValue]
    public bool TryGetAngle(CadPoint3D startPoint, [NotNull] string prompt, out double angle)
    {
        Guard.ThrowIf.Argument.IsNull(prompt);

        using var _ = ClientCodeObservation.WaitForUserInput();
        return _inputManager.TryGetAngle(startPoint, prompt, _isCadContext, out angle);
    }

    [MustUseReturnValue]
    public bool TryGetAngle([NotNull] string prompt, out double angle)
    {
        Guard.ThrowIf.Argument.IsNull(prompt);

        using var _ = ClientCodeObservation.WaitForUserInput();
        return _inputManager.TryGetAngle(prompt, _isCadContext, out angle);
    }

    /// <summary>
    /// Returns a KeyWordStatus rather than a bool; the chosen keyword comes back through keyWord.
    /// </summary>
    [MustUseReturnValue]
    public KeyWordStatus TryGetKeyWord([NotNull] string prompt, [NotNull] string keyWords, TextInputOptions flags, out string keyWord)
    {
        Guard.ThrowIf.Argument.IsNull(prompt);

        using var _ = ClientCodeObservation.WaitForUserInput();
        return _inputManager.TryGetKeyWord(prompt, keyWords, flags, _isCadContext, out keyWord);
    }

    [MustUseReturnValue]
    public bool TryGetText(out string text)
    {
        using var _ = ClientCodeObservation.WaitForUserInput();
        return _inputManager.TryGetText(out text);
    }

    [MustUseReturnValue]
    public bool TryGetDistance(CadPoint3D startPoint, [NotNull] string prompt, out double distance)
    {
        Guard.ThrowIf.Argument.IsNull(prompt);

        using var _ = ClientCodeObservation.WaitForUserInput();
        return _inputManager.TryGetDistance(startPoint, prompt, out distance);
    }

    [MustUseReturnValue]
    public bool TryGetInt([NotNull] string prompt, out int result)
    {
        Guard.ThrowIf.Argument.IsNull(prompt);
        using var _ = ClientCodeObservation.WaitForUserInput();

        return _inputManager.TryGetInt(prompt, _isCadContext, out result);
    }

    [MustUseReturnValue]
    public bool TryGetReal([NotNull] string prompt, out double result)
    {
        Guard.ThrowIf.Argument.IsNull(prompt);

        using var _ = ClientCodeObservation.WaitForUserInput();
        return _inputManager.TryGetReal(prompt, _isCadContext, out result);
    }

    /// <summary>
    /// Print waits for no input, so no wait scope is opened; it only checks the text for null and
    /// forwards it.
    /// </summary>
    public void Print([NotNull] string @string)
    {
        Guard.ThrowIf.Argument.IsNull(@string);

        _inputManager.Print(@string);
    }

    /// <summary>
    /// Empty body: the struct owns nothing to release.
    /// </summary>
    internal void Dispose()
    {
    }

    [NotNull]
    private readonly IInputManager _inputManager;
    private readonly bool _isCadContext;
}
