/*
 * Carries one fixed set of security settings as an immutable value: flags, provider, algorithm and
 * key length numbers, plus certificate, comment and time server strings. It checks only that five
 * of the strings are present.
 */
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public struct SecurityParams
    {
        public SecurityParams(uint flags,
                              string password,
                              uint provType,
                              string provName,
                              uint algId,
                              uint keyLength,
                              [NotNull] string certSubject,
                              [NotNull] string certIssuer,
                              [NotNull] string certSerialNum,
                              [NotNull] string comment,
                              [NotNull] string timeServer)
        {
            // The checks run from the last parameter backwards, so if both comment and timeServer
            // are null the error names timeServer. Password and provName are not checked and may
            // be null.
            Guard.ThrowIf.Argument.IsNull(timeServer, nameof(timeServer));
            Guard.ThrowIf.Argument.IsNull(comment, nameof(comment));
            Guard.ThrowIf.Argument.IsNull(certSerialNum, nameof(certSerialNum));
            Guard.ThrowIf.Argument.IsNull(certIssuer, nameof(certIssuer));
            Guard.ThrowIf.Argument.IsNull(certSubject, nameof(certSubject));
            // The numbers are stored without range checks. A default-constructed value skips this
            // constructor entirely, which leaves every string null.
            Flags = flags;
            Password = password;
            ProvType = provType;
            ProvName = provName;
            AlgId = algId;
            KeyLength = keyLength;
            CertSubject = certSubject;
            CertIssuer = certIssuer;
            CertSerialNum = certSerialNum;
            Comment = comment;
            TimeServer = timeServer;
        }

        public uint Flags { get; }
        public string Password { get; }
        public uint ProvType { get; }
        public string ProvName { get; }
        public uint AlgId { get; }
        public uint KeyLength { get; }
        [NotNull]
        public string CertSubject { get; }
        [NotNull]
        public string CertIssuer { get; }
        [NotNull]
        public string CertSerialNum { get; }
        [NotNull]
        public string Comment { get; }
        [NotNull]
        public string TimeServer { get; }
    }
}
