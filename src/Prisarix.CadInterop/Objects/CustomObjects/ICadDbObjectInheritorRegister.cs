/*
 * Internal registry that records a CadDbEntityBase or CadDbObjectBase subclass and returns its
 * CadObjectDescriptor, the value that AddCustomOsnapMode and AddMenu later take.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.CustomObjects;

[UsedImplicitly]
internal interface ICadDbObjectInheritorRegister
{
    /// <summary>
    /// dwgClassName defaults to null when omitted.
    /// </summary>
    [NotNull]
    CadObjectDescriptor AddCadDbEntityInheritor<T>(
        [UsedImplicitly, CanBeNull]
        string dwgClassName = null)
        where T : CadDbEntityBase;

    [NotNull]
    CadObjectDescriptor AddCadDbObjectInheritor<T>(
        [UsedImplicitly, CanBeNull]
        string dwgClassName = null)
        where T : CadDbObjectBase;
}
