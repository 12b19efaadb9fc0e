// Stand-in support for the CAD program's objects: builds the class of an in-memory object for an object
// interface, as DispatchProxy.Create does, but keeps the constraints of generic methods. (DispatchProxy drops
// them, so a method such as NewEntry<T>() where T : class, ICadDbEntity, which returns CadDbEntryBase<T>,
// fails with a TypeLoadException when called.) Every interface method hands its call to HostObject.Invoke.
using System.Reflection;
using System.Reflection.Emit;

namespace CadHost;

public static class HostProxy
{
    private static readonly List<MethodInfo> Methods = new();
    private static readonly Dictionary<Type, Type> Types = new();
    private static readonly HashSet<string> Accessed = new();
    private static readonly AssemblyBuilder Assembly = AssemblyBuilder.DefineDynamicAssembly(new AssemblyName("CadHost.Objects"), AssemblyBuilderAccess.Run);
    private static readonly ModuleBuilder Module = Assembly.DefineDynamicModule("CadHost.Objects");
    private static readonly ConstructorInfo IgnoresAccessChecks = DefineIgnoresAccessChecks();
    private static readonly MethodInfo Invoke = typeof(DispatchProxy).GetMethod("Invoke", BindingFlags.Instance | BindingFlags.NonPublic)!;

    /// <summary>A new in-memory object of the interface <paramref name="kind" />.</summary>
    internal static HostObject Create(Type kind)
    {
        lock (Types)
        {
            if (!Types.TryGetValue(kind, out var type))
                Types.Add(kind, type = Build(kind));
            return (HostObject)Activator.CreateInstance(type);
        }
    }

    /// <summary>The interface method that the emitted method <paramref name="index" /> implements (called by the emitted code).</summary>
    public static MethodInfo Method(int index)
    {
        lock (Types)
            return Methods[index];
    }

    private static Type Build(Type kind)
    {
        // As the CAD's own objects, an object serves the internal twin of each of its interfaces (a layer table is an IDbSymbolTableInternal).
        var interfaces = kind.GetInterfaces().Append(kind).ToList();
        // Unlike DispatchProxy.Create, which implements only the given interface and the
        // interfaces it inherits, the class built here also implements each internal twin and that
        // twin's own base interfaces, with repeated interfaces dropped so each interface's methods
        // are implemented once.
        interfaces = interfaces.Concat(interfaces.Select(HostKinds.InternalOf).SelectMany(i => i.GetInterfaces().Append(i))).Distinct().ToList();
        var type = Module.DefineType($"{kind.Name}Object{Types.Count}", TypeAttributes.Public | TypeAttributes.Sealed, typeof(HostObject), interfaces.ToArray());
        interfaces.ForEach(Access);
        var methods = interfaces.SelectMany(i => i.GetMethods()).Where(m => m.IsAbstract && !m.IsStatic);
        foreach (var method in methods)
            Implement(type, method);
        return type.CreateType();
    }

    private static void Implement(TypeBuilder type, MethodInfo method)
    {
        var parameters = method.GetParameters();
        var built = type.DefineMethod($"{method.DeclaringType!.FullName ?? method.DeclaringType.Name}.{method.Name}",
            MethodAttributes.Private | MethodAttributes.Virtual | MethodAttributes.Final | MethodAttributes.HideBySig | MethodAttributes.NewSlot,
            CallingConventions.HasThis);
        var generic = method.IsGenericMethodDefinition ? method.GetGenericArguments() : [];
        var own = generic.Length == 0 ? [] : built.DefineGenericParameters(generic.Select(g => g.Name).ToArray());
        Type Own(Type t) => t switch
        {
            { ContainsGenericParameters: false } => t,
            { IsGenericParameter: true } when t.DeclaringMethod != null => own[t.GenericParameterPosition],
            { IsByRef: true } => Own(t.GetElementType()!).MakeByRefType(),
            { IsArray: true } => t.GetArrayRank() == 1 && t == t.GetElementType()!.MakeArrayType() ? Own(t.GetElementType()!).MakeArrayType() : Own(t.GetElementType()!).MakeArrayType(t.GetArrayRank()),
            { IsGenericType: true, ContainsGenericParameters: true } => t.GetGenericTypeDefinition().MakeGenericType(t.GetGenericArguments().Select(Own).ToArray()),
            _ => t,
        };
        for (var i = 0; i < own.Length; i++)
        {
            own[i].SetGenericParameterAttributes(generic[i].GenericParameterAttributes);
            var constraints = generic[i].GetGenericParameterConstraints().Select(Own).ToArray();
            if (constraints.FirstOrDefault(c => !c.IsInterface) is { } baseType)
                own[i].SetBaseTypeConstraint(baseType);
            own[i].SetInterfaceConstraints(constraints.Where(c => c.IsInterface).ToArray());
        }

        foreach (var t in parameters.Select(p => p.ParameterType).Append(method.ReturnType))
            Access(t);
        built.SetSignature(Own(method.ReturnType), method.ReturnParameter.GetRequiredCustomModifiers(), method.ReturnParameter.GetOptionalCustomModifiers(),
            parameters.Select(p => Own(p.ParameterType)).ToArray(),
            parameters.Select(p => p.GetRequiredCustomModifiers()).ToArray(), parameters.Select(p => p.GetOptionalCustomModifiers()).ToArray());

        int index;
        lock (Types)
        {
            index = Methods.Count;
            Methods.Add(method);
        }

        var il = built.GetILGenerator();
        var args = il.DeclareLocal(typeof(object[]));
        il.Emit(OpCodes.Ldc_I4, parameters.Length);
        il.Emit(OpCodes.Newarr, typeof(object));
        il.Emit(OpCodes.Stloc, args);
        for (var i = 0; i < parameters.Length; i++)
        {
            var parameterType = Own(parameters[i].ParameterType);
            var valueType = parameterType.IsByRef ? parameterType.GetElementType()! : parameterType;
            il.Emit(OpCodes.Ldloc, args);
            il.Emit(OpCodes.Ldc_I4, i);
            il.Emit(OpCodes.Ldarg_S, (byte)(i + 1));
            if (parameterType.IsByRef)
                il.Emit(OpCodes.Ldobj, valueType);
            il.Emit(OpCodes.Box, valueType);
            il.Emit(OpCodes.Stelem_Ref);
        }

        il.Emit(OpCodes.Ldarg_0);
        il.Emit(OpCodes.Ldc_I4, index);
        il.Emit(OpCodes.Call, typeof(HostProxy).GetMethod(nameof(Method))!);
        if (own.Length > 0)
        {
            il.Emit(OpCodes.Ldc_I4, own.Length);
            il.Emit(OpCodes.Newarr, typeof(Type));
            for (var i = 0; i < own.Length; i++)
            {
                il.Emit(OpCodes.Dup);
                il.Emit(OpCodes.Ldc_I4, i);
                il.Emit(OpCodes.Ldtoken, own[i]);
                il.Emit(OpCodes.Call, typeof(Type).GetMethod(nameof(Type.GetTypeFromHandle))!);
                il.Emit(OpCodes.Stelem_Ref);
            }

            il.Emit(OpCodes.Callvirt, typeof(MethodInfo).GetMethod(nameof(MethodInfo.MakeGenericMethod))!);
        }

        il.Emit(OpCodes.Ldloc, args);
        il.Emit(OpCodes.Callvirt, Invoke);
        for (var i = 0; i < parameters.Length; i++)
        {
            var parameterType = Own(parameters[i].ParameterType);
            if (!parameterType.IsByRef)
                continue;
            il.Emit(OpCodes.Ldarg_S, (byte)(i + 1));
            il.Emit(OpCodes.Ldloc, args);
            il.Emit(OpCodes.Ldc_I4, i);
            il.Emit(OpCodes.Ldelem_Ref);
            il.Emit(OpCodes.Unbox_Any, parameterType.GetElementType()!);
            il.Emit(OpCodes.Stobj, parameterType.GetElementType()!);
        }

        if (method.ReturnType == typeof(void))
            il.Emit(OpCodes.Pop);
        else
            il.Emit(OpCodes.Unbox_Any, Own(method.ReturnType));
        il.Emit(OpCodes.Ret);
        type.DefineMethodOverride(built, method);
    }

    /// <summary>Lets the emitted classes use the non-public types of the assemblies they name (the gate's internal object interfaces).</summary>
    private static void Access(Type type)
    {
        while (type.HasElementType)
            type = type.GetElementType()!;
        var types = type.IsGenericType ? type.GetGenericArguments().Append(type) : [type];
        foreach (var t in types.Where(t => !t.IsGenericParameter))
        {
            var name = t.Assembly.GetName().Name!;
            if (Accessed.Add(name))
                Assembly.SetCustomAttribute(new CustomAttributeBuilder(IgnoresAccessChecks, [name]));
            if (t != type && t.IsGenericType)
                Access(t);
        }
    }

    private static ConstructorInfo DefineIgnoresAccessChecks()
    {
        var attribute = Module.DefineType("System.Runtime.CompilerServices.IgnoresAccessChecksToAttribute",
            TypeAttributes.Public | TypeAttributes.Class, typeof(Attribute));
        var constructor = attribute.DefineConstructor(MethodAttributes.Public, CallingConventions.HasThis, [typeof(string)]);
        var il = constructor.GetILGenerator();
        il.Emit(OpCodes.Ldarg_0);
        il.Emit(OpCodes.Call, typeof(Attribute).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, Type.EmptyTypes)!);
        il.Emit(OpCodes.Ret);
        return attribute.CreateType().GetConstructor([typeof(string)])!;
    }
}
