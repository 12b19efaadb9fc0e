// Stand-in for the CAD program's object factory: creates an in-memory object of the asked kind and keeps
// the creation arguments as its properties (CreateCircle(center, normal, radius) -> Center, Normal, Radius).
using System.Reflection;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Objects.Primitives.MText;

namespace CadHost;

public class HostFactory : DispatchProxy
{
    internal static ICadPrimitivesFactoryInternal Create() => (ICadPrimitivesFactoryInternal)Create(typeof(ICadPrimitivesFactoryInternal), typeof(HostFactory));

    protected override object Invoke(MethodInfo method, object[] args)
    {
        if (method.Name == nameof(ICadPrimitivesFactoryInternal.TryCreateMText))
            return HostPrimitives.TryCreateMText((MTextData)args[0]);
        if (method.Name is "CreateObject" or "CreateEntity" && (method.IsGenericMethod || args is [Type]))
            return HostCustomObjects.Current.Create(method.IsGenericMethod ? method.GetGenericArguments()[0] : (Type)args[0]);
        // A generic method, or one that returns no database object, throws here instead of giving
        // what the CAD's own factory gives for it.
        if (method.IsGenericMethod || !typeof(ICadDbObject).IsAssignableFrom(method.ReturnType))
            throw new NotSupportedException($"ICadPrimitivesFactoryInternal.{method.Name} is not served by the stand-in CAD");
        if (method.Name == nameof(ICadPrimitivesFactoryInternal.AddMcTableTo))
            return HostTable.AddTo((ObjectId)args[0]);

        var created = HostObject.Create(method.ReturnType);
        var parameters = method.GetParameters();
        for (var i = 0; i < parameters.Length; i++)
            created.Values[HostPrimitives.PropertyName(parameters[i].Name)] = args[i];
        HostPrimitives.Created(created);

        if (typeof(ICadDbEntity).IsAssignableFrom(created.Kind))
            created.Values["Layer"] = "0";

        return created;
    }
}
