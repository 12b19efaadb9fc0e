// Stand-in for the CAD program's native object wrappers: emits, for each object interface, a HostObject
// subclass that implements it (and the internal twins of its interfaces) and hands every call to
// HostObject.Invoke, as DispatchProxy does; unlike
// DispatchProxy it keeps the constraints of generic methods (NewEntry<T>() where T : class, ICadDbEntity
// returns CadDbEntryBase<T>, which DispatchProxy's unconstrained T cannot load).
using System.Reflection;
using System.Reflection.Emit;

namespace CadHost;

internal static class HostProxy
{
    private static readonly AssemblyBuilder Assembly =
        AssemblyBuilder.DefineDynamicAssembly(new AssemblyName("CadHost.Proxies"), AssemblyBuilderAccess.Run);

    private static readonly ModuleBuilder Module = Assembly.DefineDynamicModule("CadHost.Proxies");
    private static readonly ConstructorInfo IgnoresAccessChecksTo = EmitIgnoresAccessChecksTo();
    private static readonly HashSet<string> Reached = new();
    private static readonly List<MethodInfo> Methods = new();
    private static readonly Dictionary<Type, Type> Types = new();
    private static readonly MethodInfo Invoke = typeof(HostObject).GetMethod("Invoke", BindingFlags.Instance | BindingFlags.NonPublic);
    private static readonly MethodInfo MethodAt = typeof(HostProxy).GetMethod(nameof(Method), BindingFlags.Static | BindingFlags.NonPublic);
    private static readonly MethodInfo TypeOfHandle = typeof(Type).GetMethod(nameof(Type.GetTypeFromHandle));
    private static readonly MethodInfo MakeGeneric = typeof(MethodInfo).GetMethod(nameof(MethodInfo.MakeGenericMethod));

    /// <summary>A new object of the stand-in that implements the interface.</summary>
    internal static HostObject Create(Type kind)
    {
        lock (Types)
        {
            if (!Types.TryGetValue(kind, out var type))
                Types.Add(kind, type = Emit(kind));
            return (HostObject)Activator.CreateInstance(type);
        }
    }

    internal static MethodInfo Method(int index) => Methods[index];

    private static Type Emit(Type kind)
    {
        Reach(typeof(HostObject));
        var type = Module.DefineType($"{kind.Name}Proxy{Types.Count}", TypeAttributes.Public | TypeAttributes.Sealed, typeof(HostObject));
        type.DefineDefaultConstructor(MethodAttributes.Public);
        // as a CAD's object is, it is also the internal twin of each interface it has (IDbTextStyleTable -> IDbSymbolTableInternal)
        var faces = kind.GetInterfaces().Append(kind).Select(HostKinds.InternalOf).ToList();
        foreach (var face in faces.SelectMany(f => f.GetInterfaces().Append(f)).Distinct())
        {
            Reach(face);
            type.AddInterfaceImplementation(face);
            foreach (var method in face.GetMethods().Where(m => m.IsAbstract && !m.IsStatic))
                Implement(type, method);
        }

        return type.CreateType();
    }

    /// <summary>Lets the proxies use the non-public types of the assembly of a type (IgnoresAccessChecksTo, as DispatchProxy does).</summary>
    private static void Reach(Type type)
    {
        if (Reached.Add(type.Assembly.GetName().Name))
            Assembly.SetCustomAttribute(new CustomAttributeBuilder(IgnoresAccessChecksTo, [type.Assembly.GetName().Name]));
    }

    /// <summary>The runtime knows the attribute by its name only; it is declared in the proxies' own module.</summary>
    private static ConstructorInfo EmitIgnoresAccessChecksTo()
    {
        var type = Module.DefineType("System.Runtime.CompilerServices.IgnoresAccessChecksToAttribute", TypeAttributes.Public | TypeAttributes.Sealed, typeof(Attribute));
        var constructor = type.DefineConstructor(MethodAttributes.Public, CallingConventions.HasThis, [typeof(string)]);
        var il = constructor.GetILGenerator();
        il.Emit(OpCodes.Ldarg_0);
        il.Emit(OpCodes.Call, typeof(Attribute).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, Type.EmptyTypes));
        il.Emit(OpCodes.Ret);
        return type.CreateType().GetConstructor([typeof(string)]);
    }

    private static void Implement(TypeBuilder type, MethodInfo method)
    {
        var parameters = method.GetParameters();
        var builder = type.DefineMethod($"{method.DeclaringType.FullName}.{method.Name}",
            MethodAttributes.Private | MethodAttributes.Virtual | MethodAttributes.Final | MethodAttributes.HideBySig | MethodAttributes.NewSlot,
            CallingConventions.HasThis);
        var generic = method.IsGenericMethodDefinition ? method.GetGenericArguments() : [];
        var own = generic.Length > 0 ? builder.DefineGenericParameters(generic.Select(g => g.Name).ToArray()) : [];
        Type Map(Type t) =>
            t.IsGenericMethodParameter ? own[t.GenericParameterPosition]
            : t.IsByRef ? Map(t.GetElementType()).MakeByRefType()
            : t.IsArray ? Map(t.GetElementType()).MakeArrayType()
            : t.IsGenericType && t.ContainsGenericParameters ? t.GetGenericTypeDefinition().MakeGenericType(t.GetGenericArguments().Select(Map).ToArray())
            : t;
        for (var i = 0; i < own.Length; i++)
        {
            own[i].SetGenericParameterAttributes(generic[i].GenericParameterAttributes);
            var constraints = generic[i].GetGenericParameterConstraints().Select(Map).ToArray();
            if (constraints.FirstOrDefault(c => !c.IsInterface) is { } baseType)
                own[i].SetBaseTypeConstraint(baseType);
            own[i].SetInterfaceConstraints(constraints.Where(c => c.IsInterface).ToArray());
        }

        var types = parameters.Select(p => Map(p.ParameterType)).ToArray();
        var returnType = Map(method.ReturnType);
        builder.SetSignature(returnType, method.ReturnParameter.GetRequiredCustomModifiers(), method.ReturnParameter.GetOptionalCustomModifiers(),
            types, parameters.Select(p => p.GetRequiredCustomModifiers()).ToArray(), parameters.Select(p => p.GetOptionalCustomModifiers()).ToArray());
        for (var i = 0; i < parameters.Length; i++)
            builder.DefineParameter(i + 1, parameters[i].Attributes, parameters[i].Name);

        int index;
        lock (Methods)
        {
            index = Methods.Count;
            Methods.Add(method);
        }

        var il = builder.GetILGenerator();
        var args = il.DeclareLocal(typeof(object[]));
        il.Emit(OpCodes.Ldc_I4, types.Length);
        il.Emit(OpCodes.Newarr, typeof(object));
        il.Emit(OpCodes.Stloc, args);
        for (var i = 0; i < types.Length; i++)
        {
            var value = types[i].IsByRef ? types[i].GetElementType() : types[i];
            il.Emit(OpCodes.Ldloc, args);
            il.Emit(OpCodes.Ldc_I4, i);
            il.Emit(OpCodes.Ldarg, i + 1);
            if (types[i].IsByRef)
                il.Emit(OpCodes.Ldobj, value);
            if (value.IsValueType || value.IsGenericParameter)
                il.Emit(OpCodes.Box, value);
            il.Emit(OpCodes.Stelem_Ref);
        }

        // this.Invoke(method, args), the method made generic with the type arguments of the call
        il.Emit(OpCodes.Ldarg_0);
        il.Emit(OpCodes.Ldc_I4, index);
        il.Emit(OpCodes.Call, MethodAt);
        if (own.Length > 0)
        {
            il.Emit(OpCodes.Ldc_I4, own.Length);
            il.Emit(OpCodes.Newarr, typeof(Type));
            for (var i = 0; i < own.Length; i++)
            {
                il.Emit(OpCodes.Dup);
                il.Emit(OpCodes.Ldc_I4, i);
                il.Emit(OpCodes.Ldtoken, own[i]);
                il.Emit(OpCodes.Call, TypeOfHandle);
                il.Emit(OpCodes.Stelem_Ref);
            }

            il.Emit(OpCodes.Callvirt, MakeGeneric);
        }

        il.Emit(OpCodes.Ldloc, args);
        il.Emit(OpCodes.Callvirt, Invoke);

        // out and ref arguments are copied back
        for (var i = 0; i < types.Length; i++)
        {
            if (!types[i].IsByRef)
                continue;
            il.Emit(OpCodes.Ldarg, i + 1);
            il.Emit(OpCodes.Ldloc, args);
            il.Emit(OpCodes.Ldc_I4, i);
            il.Emit(OpCodes.Ldelem_Ref);
            il.Emit(OpCodes.Unbox_Any, types[i].GetElementType());
            il.Emit(OpCodes.Stobj, types[i].GetElementType());
        }

        if (returnType == typeof(void))
            il.Emit(OpCodes.Pop);
        else
            il.Emit(OpCodes.Unbox_Any, returnType);
        il.Emit(OpCodes.Ret);
        type.DefineMethodOverride(builder, method);
    }
}
