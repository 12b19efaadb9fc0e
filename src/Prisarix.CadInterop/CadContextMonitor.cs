/*
 * Counts the live CadEnvironment instances that share this monitor, and reports a CAD context
 * while at least one of them is alive.
 */
using Prisarix.Common.Guard;

namespace Prisarix.CadInterop
{
    internal sealed class CadContextMonitor
    {
        #region Fields

        private int _aliveCadEnvironmentsCount;

        #endregion

        #region Properties

        public bool IsCadContext => _aliveCadEnvironmentsCount > 0;

        #endregion

        #region Methods

        public void CadEnvironmentCreated()
        {
            _aliveCadEnvironmentsCount++;
        }

        public void CadEnvironmentDisposed()
        {
            // The count is checked before the decrement so that a dispose with no matching create
            // cannot push it below zero.
            ThrowIf.Field.NegativeOrZero(_aliveCadEnvironmentsCount, nameof(_aliveCadEnvironmentsCount));

            _aliveCadEnvironmentsCount--;
        }

        #endregion
    }
}
