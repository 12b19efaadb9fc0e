/*
 * Keeps a registry of palette sets and palettes keyed by their ids, so callers work only with ids.
 * Each public method checks its arguments and disposal, looks the id up and forwards the call to
 * the CAD object. Palette sets come from the injected factory and palettes come from their set.
 * Size changes are passed on to registered reactors through one SizeChanged handler per palette,
 * attached while that palette has at least one reactor. Focus advisers drive a palette's KeepFocus
 * flag until the palette is deleted, stops being alive, or the manager is disposed.
 */
using Prisarix.CadInterop.Diagnostics;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.CadPalettes;

[UsedImplicitly]
internal sealed class CadPaletteManagerInternal : Disposable, ICadPaletteManager
{
    [NotNull] private readonly ICadPaletteSetFactory _paletteSetFactory;

    [NotNull]
    private readonly Dictionary<PaletteSetId, ICadPaletteSet> _paletteSets = new();

    [NotNull] private readonly Dictionary<PaletteId, ICadPalette> _palettes = new();

    /// <summary>
    /// A palette has a list here only while it has at least one reactor, and a key being present is
    /// what tells DeletePalette and disposal that the SizeChanged handler is attached.
    /// </summary>
    [NotNull]
    private readonly Dictionary<PaletteId, List<ICadPaletteReactor>> _subscriptions = new();

    /// <summary>
    /// For each palette, the delegate that detaches the focus handler wired up in CreatePalette.
    /// Running it and removing the entry go together, as TryUnsubscribePaletteKeepFocusAdviser
    /// does.
    /// </summary>
    [NotNull]
    private readonly Dictionary<PaletteId, Action> _focusAdvisersUnsubscribeActions = new();

    internal CadPaletteManagerInternal([NotNull] ICadPaletteSetFactory paletteSetFactory)
    {
        Guard.ThrowIf.Argument.IsNull(paletteSetFactory);
        _paletteSetFactory = paletteSetFactory;
    }

    public PaletteSetId CreatePaletteSet(Guid guid, string name, CadPaletteSetParameters parameters)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        ThrowIfDisposed();

        ICadPaletteSet paletteSet = _paletteSetFactory.CreatePaletteSet(guid, name, parameters);
        // Dictionary.Add throws if the factory returns an id that is already registered, so an
        // existing set is never replaced silently.
        _paletteSets.Add(paletteSet.Id, paletteSet);
        return paletteSet.Id;
    }

    public void Show(PaletteSetId paletteSetId)
    {
        Guard.ThrowIf.Argument.IsNull(paletteSetId);
        ThrowIfDisposed();

        _paletteSets.GetOrThrow(paletteSetId).Show();
    }

    public void Hide(PaletteSetId paletteSetId)
    {
        Guard.ThrowIf.Argument.IsNull(paletteSetId);
        ThrowIfDisposed();

        _paletteSets.GetOrThrow(paletteSetId).Hide();
    }

    public void SetDockingMode(PaletteSetId paletteSetId, DockingMode mode)
    {
        Guard.ThrowIf.Argument.IsNull(paletteSetId);
        ThrowIfDisposed();

        _paletteSets.GetOrThrow(paletteSetId).SetDockingMode(mode);
    }

    public void RestoreControlBar(PaletteSetId paletteSetId, PaletteSetPreferredOrientation orientation,
        CadPaletteRect paletteRect)
    {
        Guard.ThrowIf.Argument.IsNull(paletteSetId);
        Guard.ThrowIf.Argument.IsNull(paletteRect);
        ThrowIfDisposed();

        _paletteSets.GetOrThrow(paletteSetId).RestoreControlBar(orientation, paletteRect);
    }

    public void BringToTop(PaletteSetId paletteSetId)
    {
        Guard.ThrowIf.Argument.IsNull(paletteSetId);
        ThrowIfDisposed();

        _paletteSets.GetOrThrow(paletteSetId).BringToTop();
    }

    public PaletteId CreatePalette(PaletteSetId paletteSetId, string name,
        ICadPaletteFocusAdviser focusAdviser)
    {
        Guard.ThrowIf.Argument.IsNull(paletteSetId);
        Guard.ThrowIf.Argument.IsNull(name);
        Guard.ThrowIf.Argument.IsNull(focusAdviser);
        ThrowIfDisposed();

        ICadPaletteSet paletteSet = _paletteSets.GetOrThrow(paletteSetId);
        ICadPalette palette = paletteSet.CreatePalette(name);
        _palettes.Add(palette.Id, palette);
        // The handler captures this palette. Once the palette reports that it is no longer alive,
        // the next advice detaches the handler instead of setting KeepFocus.
        void FocusAdviser_KeepFocusAdvised(object sender, bool keepFocus)
        {
            if (palette.IsAlive)
            {
                palette.KeepFocus = keepFocus;
            }
            else
            {
                TryUnsubscribePaletteKeepFocusAdviser(palette.Id);
            }
        }
        focusAdviser.KeepFocusAdvised += FocusAdviser_KeepFocusAdvised;
        // The lambda removes the same local function that was added, so the removed delegate
        // compares equal to the subscribed one.
        _focusAdvisersUnsubscribeActions.Add(palette.Id,
            () => focusAdviser.KeepFocusAdvised -= FocusAdviser_KeepFocusAdvised);
        return palette.Id;
    }

    public void DeletePalette(PaletteSetId paletteSetId, PaletteId paletteId)
    {
        Guard.ThrowIf.Argument.IsNull(paletteSetId);
        Guard.ThrowIf.Argument.IsNull(paletteId);
        ThrowIfDisposed();

        ICadPaletteSet paletteSet = _paletteSets.GetOrThrow(paletteSetId);
        ICadPalette palette = _palettes.GetOrThrow(paletteId);

        // The key exists only while SizeChanged is hooked, so the handler is detached only if it
        // was attached. Any reactors still in the list are dropped along with the key.
        if (_subscriptions.TryGetValue(paletteId, out List<ICadPaletteReactor> reactors))
        {
            palette.SizeChanged -= PaletteOnSizeChanged;
            _subscriptions.Remove(paletteId);
        }

        TryUnsubscribePaletteKeepFocusAdviser(paletteId);

        // Both handlers are detached before the set deletes the palette, and the id stays
        // resolvable until the last step.
        paletteSet.DeletePalette(palette);
        _palettes.Remove(paletteId);
    }

    public void SetActivePalette(PaletteSetId paletteSetId, PaletteId paletteId)
    {
        Guard.ThrowIf.Argument.IsNull(paletteSetId);
        Guard.ThrowIf.Argument.IsNull(paletteId);
        ThrowIfDisposed();

        ICadPaletteSet paletteSet = _paletteSets.GetOrThrow(paletteSetId);
        ICadPalette palette = _palettes.GetOrThrow(paletteId);
        paletteSet.SetActivePalette(palette);
    }

    public IReadOnlyList<PaletteId> GetPalettes(PaletteSetId paletteSetId)
    {
        Guard.ThrowIf.Argument.IsNull(paletteSetId);
        ThrowIfDisposed();

        ICadPaletteSet paletteSet = _paletteSets.GetOrThrow(paletteSetId);
        // Builds a new list of ids on each call, so later changes to the set do not show up in a
        // list already returned.
        return paletteSet.GetPalettes().Select(p => p.Id).ToList();
    }

    public nint GetWindowHandle(PaletteId paletteId)
    {
        Guard.ThrowIf.Argument.IsNull(paletteId);
        ThrowIfDisposed();

        ICadPalette palette = _palettes.GetOrThrow(paletteId);
        return palette.WindowHandle;
    }

    public string GetName(PaletteId paletteId)
    {
        Guard.ThrowIf.Argument.IsNull(paletteId);
        ThrowIfDisposed();

        ICadPalette palette = _palettes.GetOrThrow(paletteId);
        return palette.Name;
    }

    public void SetName(PaletteId paletteId, string name)
    {
        Guard.ThrowIf.Argument.IsNull(paletteId);
        Guard.ThrowIf.Argument.IsNull(name);
        ThrowIfDisposed();

        ICadPalette palette = _palettes.GetOrThrow(paletteId);
        palette.Name = name;
    }

    public bool GetKeepFocus(PaletteId paletteId)
    {
        Guard.ThrowIf.Argument.IsNull(paletteId);
        ThrowIfDisposed();

        ICadPalette palette = _palettes.GetOrThrow(paletteId);
        return palette.KeepFocus;
    }

    public void SetKeepFocus(PaletteId paletteId, bool keepFocus)
    {
        Guard.ThrowIf.Argument.IsNull(paletteId);
        ThrowIfDisposed();

        ICadPalette palette = _palettes.GetOrThrow(paletteId);
        palette.KeepFocus = keepFocus;
    }

    public CadPaletteDimensions GetSize(PaletteId paletteId)
    {
        Guard.ThrowIf.Argument.IsNull(paletteId);
        ThrowIfDisposed();
        
        ICadPalette palette = _palettes.GetOrThrow(paletteId);
        return palette.Size;
    }
    
    public void AddReactor(PaletteId paletteId, ICadPaletteReactor paletteReactor)
    {
        Guard.ThrowIf.Argument.IsNull(paletteId);
        Guard.ThrowIf.Argument.IsNull(paletteReactor);
        ThrowIfDisposed();

        // The lookup is done here rather than through GetOrThrow, so an unknown id gives an
        // ArgumentException that names the id.
        if (!_palettes.TryGetValue(paletteId, out ICadPalette palette))
        {
            throw new ArgumentException($"Palette with Id {paletteId} not found");
        }
        
        // The first reactor for a palette creates its list and attaches the single SizeChanged
        // handler. Later reactors only join the list. If the same reactor is added twice, it is
        // called twice for each event.
        if (!_subscriptions.TryGetValue(paletteId, out List<ICadPaletteReactor> reactors))
        {
            reactors = new List<ICadPaletteReactor>();
            _subscriptions.Add(paletteId, reactors);
            palette.SizeChanged += PaletteOnSizeChanged;
        }
        
        reactors.Add(paletteReactor);
    }

    public void RemoveReactor(PaletteId paletteId, ICadPaletteReactor paletteReactor)
    {
        Guard.ThrowIf.Argument.IsNull(paletteId);
        Guard.ThrowIf.Argument.IsNull(paletteReactor);
        ThrowIfDisposed();

        if (!_palettes.TryGetValue(paletteId, out ICadPalette palette))
        {
            throw new ArgumentException($"Palette with Id {paletteId} not found");
        }
        
        if (!_subscriptions.TryGetValue(paletteId, out List<ICadPaletteReactor> reactors))
        {
            throw new ArgumentException($"Reactor {paletteReactor} not yet subscribed");
        }
        
        // List.Remove drops only the first matching entry and does nothing if the reactor is not
        // in the list.
        reactors.Remove(paletteReactor);

        // When the last reactor goes, the handler and the key are removed together. This keeps the
        // rule that a key means an attached handler.
        if (reactors.IsEmpty())
        {
            palette.SizeChanged -= PaletteOnSizeChanged;
            _subscriptions.Remove(paletteId);
        }
    }

    protected override void FreeManagedResources()
    {
        // Every key in _subscriptions has an attached handler, so detaching one per key undoes
        // each AddReactor still in effect.
        foreach (PaletteId paletteId in _subscriptions.Keys)
        {
            _palettes[paletteId].SizeChanged -= PaletteOnSizeChanged;
        }

        // Runs each stored unsubscribe action, so focus advisers no longer reach palettes through
        // this manager.
        foreach (Action unsubscribeAction in _focusAdvisersUnsubscribeActions.Values)
        {
            unsubscribeAction();
        }
    }

    protected override void FreeUnmanagedResources()
    {
        // Each palette set registered by CreatePaletteSet is disposed here.
        foreach (ICadPaletteSet paletteSet in _paletteSets.Values)
        {
            paletteSet.Dispose();
        }
    }
    
    private void PaletteOnSizeChanged(
        [NotNull] object sender,
        [NotNull] CadPaletteDimensionsEventArgs eventArgs)
    {
        ICadPalette palette = (ICadPalette)sender;
        // A palette with no reactor list is skipped.
        if (!_subscriptions.TryGetValue(palette.Id, out List<ICadPaletteReactor> reactors))
        {
            return;
        }
        
        using ClientCodeScope _ = ClientCodeObservation.EnterClientCode();

        // The loop runs over a copy, so a reactor may add or remove reactors during its callback
        // without breaking the loop. If OnUnhandledException returns false, the exception is
        // rethrown and the remaining reactors are not called. Otherwise the next reactor still
        // runs.
        foreach (ICadPaletteReactor reactor in reactors.ToArray())
        {
            try
            {
                reactor.OnSizeChanged(eventArgs.Dimensions);
            }
            catch (Exception exception)
            {
                if (!CadApplication.OnUnhandledException(this, exception))
                {
                    throw;
                }
            }
        }
    }
    
    /// <summary>
    /// Returns quietly when no action is stored. Because of this, DeletePalette and the focus
    /// handler can both call it, and the adviser is unsubscribed only once.
    /// </summary>
    private void TryUnsubscribePaletteKeepFocusAdviser([NotNull] PaletteId paletteId)
    {
        if (!_focusAdvisersUnsubscribeActions.TryGetValue(paletteId, out Action unsubscribeAction))
        {
            return;
        }
        unsubscribeAction();
        _focusAdvisersUnsubscribeActions.Remove(paletteId);
    }
}
