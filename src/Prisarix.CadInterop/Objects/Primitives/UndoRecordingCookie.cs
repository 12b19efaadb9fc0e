/*
 * Turns off undo recording on a database or an object controller for as long as the cookie lives,
 * and turns it back on when the cookie is disposed.
 */
using System;
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.Common.Guard;
using Prisarix.Scaffolding;

namespace Prisarix.CadInterop.Objects.Primitives
{
    public sealed class UndoRecordingCookie : Disposable
    {
        [CanBeNull]
        private readonly Action _enableUndoRecordingAction;

        internal UndoRecordingCookie([NotNull] ICadDatabase database)
        {
            Guard.ThrowIf.Argument.IsNull(database, nameof(database));
            // The re-enable action is stored only when disabling reports success. If the call
            // returns false, disposal leaves recording as it is.
            if (database.TryDisableUndoRecording(true))
            {
                _enableUndoRecordingAction = () => database.TryDisableUndoRecording(false);
            }
        }

        internal UndoRecordingCookie([NotNull] IDbObjectController controller)
        {
            Guard.ThrowIf.Argument.IsNull(controller, nameof(controller));
            if (controller.TryDisableUndoRecording(true))
            {
                _enableUndoRecordingAction = () => controller.TryDisableUndoRecording(false);
            }
        }

        protected override void FreeManagedResources()
        {
            // Runs during managed cleanup. The closure holds the database or controller, which
            // keeps it referenced until this point.
            _enableUndoRecordingAction?.Invoke();
        }
    }
}
