/*
 * Gives callers a handle onto a selection set manager. Each public method first checks that the
 * handle has not been disposed, then forwards to the manager along with the context flag captured
 * at construction. Interactive picks run inside a wait-for-user-input scope, while window,
 * polygon, fence and crossing selections call straight through. The top-level variants reduce the
 * manager's result to ids. Disposal only marks the handle and does not release the manager.
 */
using System;
using JetBrains.Annotations;
using Prisarix.CadInterop.Diagnostics;
using Prisarix.CadInterop.Reactors.SelectionSetReactor;
using Prisarix.Common.Guard;

namespace Prisarix.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public sealed class SelectionSetManagerCookie
    {
        #region Fields
        [NotNull]
        private readonly ISelectionSetManager _selectionSetManager;

        /// <summary>
        /// This value is passed unchanged as the context argument to every selection call.
        /// </summary>
        private readonly bool _isCadContext;

        private bool _disposed;
        #endregion

        #region Ctors
        internal SelectionSetManagerCookie([NotNull] ISelectionSetManager selectionSetManager, bool isCadContext)
        {
            Guard.ThrowIf.Argument.IsNull(selectionSetManager, nameof(selectionSetManager));
            _selectionSetManager = selectionSetManager;
            _isCadContext = isCadContext;
        }
        #endregion

        #region Public Methods
        private void ThrowIfDisposed()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(GetType().FullName);
            }
        }

        /// <summary>
        /// This method is internal, so only this assembly can end the handle. After it runs, every
        /// public method and each reactor call throws ObjectDisposedException.
        /// </summary>
        internal void Dispose()
        {
            _disposed = true;
        }

        public void GetSelectionSet(out SelectionSet selectionSet)
        {
            ThrowIfDisposed();
            _selectionSetManager.GetSelectionSet(out selectionSet);
        }

        public void SetSelectionSet(SelectionSet selectionSet)
        {
            ThrowIfDisposed();
            _selectionSetManager.SetSelectionSet(selectionSet);
        }

        [MustUseReturnValue]
        public bool SelectOneAnyLevelEntity([NotNull] string prompt, out SelectionItem selectionItem)
        {
            // The prompt is checked before the disposal state, so a null prompt on a disposed
            // handle reports the argument error.
            Guard.ThrowIf.Argument.IsNull(prompt, nameof(prompt));
            ThrowIfDisposed();
            // The using block leaves the input-wait scope even if the manager throws.
            using (ClientCodeObservation.WaitForUserInput())
            {
                // This call passes true here, while SelectOneTopLevelEntity passes false; that
                // flag is the only difference between the two calls to the manager.
                return _selectionSetManager.SelectOne(prompt, _isCadContext, true, out selectionItem);
            }
        }

        [MustUseReturnValue]
        public bool SelectOneTopLevelEntity([NotNull] string prompt, out ObjectId objectId)
        {
            Guard.ThrowIf.Argument.IsNull(prompt, nameof(prompt));
            ThrowIfDisposed();
            bool selected;
            SelectionItem item;
            using (ClientCodeObservation.WaitForUserInput())
            {
                selected = _selectionSetManager.SelectOne(prompt, _isCadContext, false, out item);
            }

            // On a failed pick the id is default, which has a zero pointer and so IsNull is true.
            if (!selected)
            {
                objectId = default;
                return false;
            }

            objectId = item.Id;
            return true;
        }

        [MustUseReturnValue]
        public bool SelectManyAnyLevelEntities([NotNull] string prompt, bool allowEmpty, out SelectionSet selectionSet)
        {
            Guard.ThrowIf.Argument.IsNull(prompt, nameof(prompt));
            ThrowIfDisposed();
            using (ClientCodeObservation.WaitForUserInput())
            {
                // As with the single pick, this passes true where SelectManyTopLevelEntities
                // passes false. allowEmpty is forwarded, and the manager decides what it allows.
                return _selectionSetManager.SelectMany(prompt, allowEmpty, _isCadContext, true, out selectionSet);
            }
        }

        [MustUseReturnValue]
        public bool SelectManyTopLevelEntities([NotNull] string          prompt,
                                               bool                      allowEmpty,
                                               out SelectedObjectIdsCollection objectIds)
        {
            Guard.ThrowIf.Argument.IsNull(prompt, nameof(prompt));
            ThrowIfDisposed();
            bool                selected;
            SelectionSet        selectionSet;
            using (ClientCodeObservation.WaitForUserInput())
            {
                selected = _selectionSetManager.SelectMany(prompt, allowEmpty, _isCadContext, false, out selectionSet);
            }

            // A failed selection yields Empty rather than a view over a set, so callers must check
            // the return value before they read objectIds.
            if (!selected)
            {
                objectIds = SelectedObjectIdsCollection.Empty;
                return false;
            }

            // Ids is a view built over the returned set, not a copied list.
            objectIds = selectionSet.Ids;
            return true;
        }

        [MustUseReturnValue]
        public bool InBoxSelection([NotNull] string prompt, bool allowEmpty, out SelectionSet selectionSet)
        {
            Guard.ThrowIf.Argument.IsNull(prompt, nameof(prompt));
            ThrowIfDisposed();
            using (ClientCodeObservation.WaitForUserInput())
            {
                // Box selection prompts the user like the picks above, so it uses the same
                // input-wait scope.
                return _selectionSetManager.InBoxSelection(prompt, allowEmpty, _isCadContext, out selectionSet);
            }
        }

        [MustUseReturnValue]
        public bool InWindowSelection(CadPoint3D min, CadPoint3D max, out SelectionSet selectionSet)
        {
            ThrowIfDisposed();
            // This call has no prompt and no input-wait scope, because the caller supplies both
            // corners.
            return _selectionSetManager.InWindowSelection(min, max, _isCadContext, out selectionSet);
        }

        [MustUseReturnValue]
        public bool InWindowPolygonSelection(CadPoint3D[] polygon, out SelectionSet selectionSet)
        {
            // The polygon and fence calls reject a null point array. The window and crossing calls
            // take two corner points by value and need no such check.
            Guard.ThrowIf.Argument.IsNull(polygon, nameof(polygon));
            ThrowIfDisposed();
            return _selectionSetManager.InWindowPolygonSelection(polygon, _isCadContext, out selectionSet);
        }

        [MustUseReturnValue]
        public bool InFenceSelection([NotNull] CadPoint3D[] fence, out SelectionSet selectionSet)
        {
            Guard.ThrowIf.Argument.IsNull(fence, nameof(fence));
            ThrowIfDisposed();
            return _selectionSetManager.InFenceSelection(fence, _isCadContext, out selectionSet);
        }

        [MustUseReturnValue]
        public bool CrossingSelection(CadPoint3D min, CadPoint3D max, out SelectionSet selectionSet)
        {
            ThrowIfDisposed();
            return _selectionSetManager.CrossingSelection(min, max, _isCadContext, out selectionSet);
        }

        [MustUseReturnValue]
        public bool CrossingPolygonSelection([NotNull] CadPoint3D[] polygon, out SelectionSet selectionSet)
        {
            Guard.ThrowIf.Argument.IsNull(polygon, nameof(polygon));
            ThrowIfDisposed();
            return _selectionSetManager.CrossingPolygonSelection(polygon, _isCadContext, out selectionSet);
        }

        /// <summary>
        /// Adding or removing a reactor is internal and is also refused after disposal.
        /// </summary>
        internal void AddReactor([NotNull] ISelectionSetReactor selectionSetReactor)
        {
            Guard.ThrowIf.Argument.IsNull(selectionSetReactor, nameof(selectionSetReactor));
            ThrowIfDisposed();
            _selectionSetManager.AddReactor(selectionSetReactor);
        }

        internal void RemoveReactor([NotNull] ISelectionSetReactor selectionSetReactor)
        {
            Guard.ThrowIf.Argument.IsNull(selectionSetReactor, nameof(selectionSetReactor));
            ThrowIfDisposed();
            _selectionSetManager.RemoveReactor(selectionSetReactor);
        }
        #endregion
    }
}
