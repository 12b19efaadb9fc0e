// Stand-in plumbing for the CAD program's object classes: builds the proxy type of an in-memory object, as
// DispatchProxy does, but keeps the constraints of generic methods (DispatchProxy drops interface constraints, so
// NewEntry<T>() where T : class, ICadDbEntity could not be called on the object it makes).
using System.Reflection;
using System.Reflection.Emit;

namespace CadHost;

internal static class HostProxyTypes
{
    private static readonly AssemblyBuilder Assembly = AssemblyBuilder.DefineDynamicAssembly(new AssemblyName("CadHost.Proxies"), AssemblyBuilderAccess.Run);
    private static readonly ModuleBuilder Module = Assembly.DefineDynamicModule("CadHost.Proxies");
    private static readonly Dictionary<(Type, Type), Type> Types = new();
    private static readonly HashSet<string> Accessed = new();
    private static readonly MethodInfo Invoke = typeof(DispatchProxy).GetMethod("Invoke", BindingFlags.Instance | BindingFlags.NonPublic)!;
    private static readonly MethodInfo FromHandle = typeof(MethodBase).GetMethod(nameof(MethodBase.GetMethodFromHandle), [typeof(RuntimeMethodHandle), typeof(RuntimeTypeHandle)])!;
    private static ConstructorInfo _ignoresAccessChecks;

    /// <summary>An instance of <paramref name="proxy" /> (a DispatchProxy class) that implements <paramref name="kind" />.</summary>
    internal static object Create(Type kind, Type proxy)
    {
        lock (Types)
        {
            if (!Types.TryGetValue((kind, proxy), out var type))
                Types.Add((kind, proxy), type = Build(kind, proxy));
            return Activator.CreateInstance(type);
        }
    }

    private static Type Build(Type kind, Type proxy)
    {
        var builder = Module.DefineType($"{proxy.Name}_{kind.Name}_{Types.Count}", TypeAttributes.Public | TypeAttributes.Sealed, proxy, [kind]);
        builder.DefineDefaultConstructor(MethodAttributes.Public);
        foreach (var face in kind.GetInterfaces().Prepend(kind))
        {
            Access(face.Assembly);
            foreach (var method in face.GetMethods().Where(m => m.IsAbstract && !m.IsStatic))
                Implement(builder, method);
        }

        return builder.CreateType();
    }

    /// <summary>The proxies may use the internal types of the assemblies whose interfaces they implement.</summary>
    private static void Access(Assembly assembly)
    {
        var name = assembly.GetName().Name!;
        if (!Accessed.Add(name))
            return;

        if (_ignoresAccessChecks == null)
        {
            var attribute = Module.DefineType("System.Runtime.CompilerServices.IgnoresAccessChecksToAttribute", TypeAttributes.Public | TypeAttributes.Sealed, typeof(Attribute));
            var constructor = attribute.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, [typeof(string)]);
            var il = constructor.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Call, typeof(Attribute).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, Type.EmptyTypes)!);
            il.Emit(OpCodes.Ret);
            _ignoresAccessChecks = attribute.CreateType().GetConstructor([typeof(string)]);
        }

        Assembly.SetCustomAttribute(new CustomAttributeBuilder(_ignoresAccessChecks!, [name]));
    }

    /// <summary>An explicit implementation that hands the called method (closed over its type arguments) and its arguments to Invoke.</summary>
    private static void Implement(TypeBuilder builder, MethodInfo method)
    {
        var implementation = builder.DefineMethod($"{method.DeclaringType!.FullName}.{method.Name}",
            MethodAttributes.Private | MethodAttributes.HideBySig | MethodAttributes.NewSlot | MethodAttributes.Virtual | MethodAttributes.Final,
            CallingConventions.HasThis);
        var arguments = method.GetGenericArguments();
        var generic = arguments.Length == 0 ? [] : implementation.DefineGenericParameters(arguments.Select(a => a.Name).ToArray());
        Type Map(Type type) =>
            type.IsGenericMethodParameter ? generic[type.GenericParameterPosition]
            : type.IsByRef ? Map(type.GetElementType()!).MakeByRefType()
            : type.IsArray ? type.GetArrayRank() == 1 ? Map(type.GetElementType()!).MakeArrayType() : Map(type.GetElementType()!).MakeArrayType(type.GetArrayRank())
            : type.IsPointer ? Map(type.GetElementType()!).MakePointerType()
            : type.IsGenericType && type.ContainsGenericParameters ? type.GetGenericTypeDefinition().MakeGenericType(type.GetGenericArguments().Select(Map).ToArray())
            : type;
        for (var i = 0; i < generic.Length; i++)
        {
            generic[i].SetGenericParameterAttributes(arguments[i].GenericParameterAttributes);
            var constraints = arguments[i].GetGenericParameterConstraints().Select(Map).ToList();
            if (constraints.FirstOrDefault(c => !c.IsInterface && c != typeof(ValueType)) is { } baseType)
                generic[i].SetBaseTypeConstraint(baseType);
            generic[i].SetInterfaceConstraints(constraints.Where(c => c.IsInterface).ToArray());
        }

        var parameters = method.GetParameters();
        var types = parameters.Select(p => Map(p.ParameterType)).ToArray();
        var returns = Map(method.ReturnType);
        implementation.SetReturnType(returns);
        implementation.SetParameters(types);
        for (var i = 0; i < parameters.Length; i++)
            implementation.DefineParameter(i + 1, parameters[i].Attributes, parameters[i].Name);

        var il = implementation.GetILGenerator();
        var values = il.DeclareLocal(typeof(object[]));
        il.Emit(OpCodes.Ldc_I4, parameters.Length);
        il.Emit(OpCodes.Newarr, typeof(object));
        il.Emit(OpCodes.Stloc, values);
        for (var i = 0; i < parameters.Length; i++)
        {
            il.Emit(OpCodes.Ldloc, values);
            il.Emit(OpCodes.Ldc_I4, i);
            il.Emit(OpCodes.Ldarg, i + 1);
            var type = types[i];
            if (type.IsByRef)
            {
                type = type.GetElementType()!;
                il.Emit(OpCodes.Ldobj, type);
            }

            Box(il, type);
            il.Emit(OpCodes.Stelem_Ref);
        }

        il.Emit(OpCodes.Ldarg_0);
        il.Emit(OpCodes.Ldtoken, generic.Length == 0 ? method : method.MakeGenericMethod(generic));
        il.Emit(OpCodes.Ldtoken, method.DeclaringType);
        il.Emit(OpCodes.Call, FromHandle);
        il.Emit(OpCodes.Castclass, typeof(MethodInfo));
        il.Emit(OpCodes.Ldloc, values);
        il.Emit(OpCodes.Callvirt, Invoke);
        for (var i = 0; i < parameters.Length; i++)
        {
            if (!types[i].IsByRef)
                continue;

            var type = types[i].GetElementType()!;
            il.Emit(OpCodes.Ldarg, i + 1);
            il.Emit(OpCodes.Ldloc, values);
            il.Emit(OpCodes.Ldc_I4, i);
            il.Emit(OpCodes.Ldelem_Ref);
            Unbox(il, type);
            il.Emit(OpCodes.Stobj, type);
        }

        if (returns == typeof(void))
            il.Emit(OpCodes.Pop);
        else
            Unbox(il, returns);
        il.Emit(OpCodes.Ret);
        builder.DefineMethodOverride(implementation, method);
    }

    private static void Box(ILGenerator il, Type type)
    {
        if (type.IsPointer)
            il.Emit(OpCodes.Box, typeof(nint));
        else if (type.IsGenericParameter || type.IsValueType)
            il.Emit(OpCodes.Box, type);
    }

    private static void Unbox(ILGenerator il, Type type) => il.Emit(OpCodes.Unbox_Any, type.IsPointer ? typeof(nint) : type);
}
