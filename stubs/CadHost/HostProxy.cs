// Stand-in's maker of object classes: builds the class that serves a gate interface through a DispatchProxy's
// Invoke, as DispatchProxy.Create does, but keeps the constraints of generic methods (DispatchProxy drops the
// type constraints, so a method such as NewEntry<T>() returning CadDbEntryBase<T> fails to load).
using System.Reflection;
using System.Reflection.Emit;

namespace CadHost;

internal static class HostProxy
{
    private static readonly AssemblyBuilder Assembly = AssemblyBuilder.DefineDynamicAssembly(new AssemblyName("CadHost.Proxies"), AssemblyBuilderAccess.Run);
    private static readonly ModuleBuilder Module = Assembly.DefineDynamicModule("CadHost.Proxies");
    private static readonly ConstructorInfo IgnoresAccessChecks = DefineIgnoresAccessChecks();
    private static readonly HashSet<string> Trusted = new();
    private static readonly Dictionary<(Type, Type), Type> Types = new();
    private static readonly MethodInfo Invoke = typeof(DispatchProxy).GetMethod("Invoke", BindingFlags.Instance | BindingFlags.NonPublic);
    private static readonly MethodInfo MakeGeneric = typeof(MethodInfo).GetMethod(nameof(MethodInfo.MakeGenericMethod));
    private static readonly MethodInfo TypeFromHandle = typeof(Type).GetMethod(nameof(Type.GetTypeFromHandle));

    /// <summary>An instance of <typeparamref name="TProxy" /> that serves <paramref name="interfaceType" />.</summary>
    internal static TProxy Create<TProxy>(Type interfaceType) where TProxy : DispatchProxy
    {
        Type type;
        lock (Types)
        {
            if (!Types.TryGetValue((interfaceType, typeof(TProxy)), out type))
                Types[(interfaceType, typeof(TProxy))] = type = Build(interfaceType, typeof(TProxy));
        }

        return (TProxy)Activator.CreateInstance(type);
    }

    private static Type Build(Type interfaceType, Type baseType)
    {
        Trust(interfaceType.Assembly);
        Trust(baseType.Assembly);
        var builder = Module.DefineType($"{baseType.Name}.{interfaceType.Name}.{Types.Count}", TypeAttributes.Public | TypeAttributes.Sealed, baseType);
        builder.AddInterfaceImplementation(interfaceType);
        builder.DefineDefaultConstructor(MethodAttributes.Public);
        var field = builder.DefineField("Methods", typeof(MethodInfo[]), FieldAttributes.Public | FieldAttributes.Static);
        var methods = interfaceType.GetInterfaces().Prepend(interfaceType).SelectMany(i => i.GetMethods()).Where(m => m.IsAbstract && !m.IsStatic).ToArray();
        for (var i = 0; i < methods.Length; i++)
            Implement(builder, field, methods[i], i);

        var type = builder.CreateType();
        type.GetField(field.Name).SetValue(null, methods);
        return type;
    }

    /// <summary>The method passes its arguments to Invoke with the interface method (made with its type arguments) and copies back the out ones.</summary>
    private static void Implement(TypeBuilder builder, FieldInfo methods, MethodInfo method, int index)
    {
        var parameters = method.GetParameters();
        var implementation = builder.DefineMethod($"{method.DeclaringType.FullName}.{method.Name}",
            MethodAttributes.Private | MethodAttributes.Virtual | MethodAttributes.Final | MethodAttributes.HideBySig | MethodAttributes.NewSlot);
        var arguments = method.IsGenericMethodDefinition ? method.GetGenericArguments() : [];
        var generics = arguments.Length > 0 ? implementation.DefineGenericParameters(arguments.Select(a => a.Name).ToArray()) : [];
        Type Map(Type type) => type switch
        {
            { IsGenericMethodParameter: true } => generics[type.GenericParameterPosition],
            { IsByRef: true } => Map(type.GetElementType()).MakeByRefType(),
            { IsSZArray: true } => Map(type.GetElementType()).MakeArrayType(),
            { IsArray: true } => Map(type.GetElementType()).MakeArrayType(type.GetArrayRank()),
            { IsGenericType: true, ContainsGenericParameters: true } => type.GetGenericTypeDefinition().MakeGenericType(type.GetGenericArguments().Select(Map).ToArray()),
            _ => type,
        };

        for (var i = 0; i < generics.Length; i++)
        {
            generics[i].SetGenericParameterAttributes(arguments[i].GenericParameterAttributes);
            var constraints = arguments[i].GetGenericParameterConstraints();
            if (constraints.FirstOrDefault(c => !c.IsInterface) is { } baseConstraint)
                generics[i].SetBaseTypeConstraint(Map(baseConstraint));
            generics[i].SetInterfaceConstraints(constraints.Where(c => c.IsInterface).Select(Map).ToArray());
        }

        implementation.SetSignature(Map(method.ReturnType),
            method.ReturnParameter.GetRequiredCustomModifiers(), method.ReturnParameter.GetOptionalCustomModifiers(),
            parameters.Select(p => Map(p.ParameterType)).ToArray(),
            parameters.Select(p => p.GetRequiredCustomModifiers()).ToArray(), parameters.Select(p => p.GetOptionalCustomModifiers()).ToArray());
        foreach (var parameter in parameters)
            implementation.DefineParameter(parameter.Position + 1, parameter.Attributes, parameter.Name);

        var il = implementation.GetILGenerator();
        var args = il.DeclareLocal(typeof(object[]));
        il.Emit(OpCodes.Ldc_I4, parameters.Length);
        il.Emit(OpCodes.Newarr, typeof(object));
        il.Emit(OpCodes.Stloc, args);
        for (var i = 0; i < parameters.Length; i++)
        {
            var type = Map(parameters[i].ParameterType);
            il.Emit(OpCodes.Ldloc, args);
            il.Emit(OpCodes.Ldc_I4, i);
            il.Emit(OpCodes.Ldarg, i + 1);
            if (type.IsByRef)
            {
                type = type.GetElementType();
                il.Emit(OpCodes.Ldobj, type);
            }

            il.Emit(OpCodes.Box, type);
            il.Emit(OpCodes.Stelem_Ref);
        }

        il.Emit(OpCodes.Ldarg_0);
        il.Emit(OpCodes.Ldsfld, methods);
        il.Emit(OpCodes.Ldc_I4, index);
        il.Emit(OpCodes.Ldelem_Ref);
        if (generics.Length > 0)
        {
            il.Emit(OpCodes.Ldc_I4, generics.Length);
            il.Emit(OpCodes.Newarr, typeof(Type));
            for (var i = 0; i < generics.Length; i++)
            {
                il.Emit(OpCodes.Dup);
                il.Emit(OpCodes.Ldc_I4, i);
                il.Emit(OpCodes.Ldtoken, generics[i]);
                il.Emit(OpCodes.Call, TypeFromHandle);
                il.Emit(OpCodes.Stelem_Ref);
            }

            il.Emit(OpCodes.Callvirt, MakeGeneric);
        }

        il.Emit(OpCodes.Ldloc, args);
        il.Emit(OpCodes.Callvirt, Invoke);
        for (var i = 0; i < parameters.Length; i++)
        {
            var type = Map(parameters[i].ParameterType);
            if (!type.IsByRef)
                continue;
            il.Emit(OpCodes.Ldarg, i + 1);
            il.Emit(OpCodes.Ldloc, args);
            il.Emit(OpCodes.Ldc_I4, i);
            il.Emit(OpCodes.Ldelem_Ref);
            il.Emit(OpCodes.Unbox_Any, type.GetElementType());
            il.Emit(OpCodes.Stobj, type.GetElementType());
        }

        if (method.ReturnType == typeof(void))
            il.Emit(OpCodes.Pop);
        else
            il.Emit(OpCodes.Unbox_Any, Map(method.ReturnType));
        il.Emit(OpCodes.Ret);
        builder.DefineMethodOverride(implementation, method);
    }

    /// <summary>Lets the built classes use the internal interfaces and types of an assembly, as DispatchProxy's do.</summary>
    private static void Trust(Assembly assembly)
    {
        if (Trusted.Add(assembly.GetName().Name))
            Assembly.SetCustomAttribute(new CustomAttributeBuilder(IgnoresAccessChecks, [assembly.GetName().Name]));
    }

    private static ConstructorInfo DefineIgnoresAccessChecks()
    {
        var attribute = Module.DefineType("System.Runtime.CompilerServices.IgnoresAccessChecksToAttribute", TypeAttributes.Public | TypeAttributes.Class, typeof(Attribute));
        attribute.DefineField("AssemblyName", typeof(string), FieldAttributes.Public);
        var constructor = attribute.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, [typeof(string)]);
        var il = constructor.GetILGenerator();
        il.Emit(OpCodes.Ldarg_0);
        il.Emit(OpCodes.Call, typeof(Attribute).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, Type.EmptyTypes));
        il.Emit(OpCodes.Ret);
        return attribute.CreateType().GetConstructor([typeof(string)]);
    }
}
