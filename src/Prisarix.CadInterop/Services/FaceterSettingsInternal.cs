/*
 * Reads the faceter's surface and normal deviation values from IFaceterSettings. Each read runs
 * inside an environment freshly obtained from the provider.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects;

namespace Prisarix.CadInterop.Services
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal sealed class FaceterSettingsInternal
    {
        [NotNull]
        private readonly IFaceterSettings _faceterSettings;

        [NotNull]
        private readonly CadEnvironmentProvider _provider;


        public FaceterSettingsInternal([NotNull] IFaceterSettings faceterSettings, [NotNull] CadEnvironmentProvider provider)
        {
            Guard.ThrowIf.Argument.IsNull(provider, nameof(provider));
            Guard.ThrowIf.Argument.IsNull(faceterSettings, nameof(faceterSettings));
            _faceterSettings = faceterSettings;
            _provider = provider;
        }


        public double GetFaceterDevSurface()
        {
            // The environment is disposed when the using block ends, even if the read throws, so
            // every call gets and releases its own environment; GetFaceterDevNormal follows the
            // same pattern.
            using (var environment = _provider.Provide())
                return _faceterSettings.GetFaceterDevSurface(environment);
        }


        public double GetFaceterDevNormal()
        {
            using (var environment = _provider.Provide())
                return _faceterSettings.GetFaceterDevNormal(environment);
        }
    }
}
