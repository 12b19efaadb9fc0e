/*
 * Lets custom entity and object types known only as Type values at run time be registered through
 * the generic methods of an ICadDbObjectInheritorRegister. It does this by closing those generic
 * methods over the given type with reflection and invoking them on the wrapped register. As a ref
 * struct, it can live only on the stack.
 */
using System;
using System.Reflection;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.CustomObjects
{
	[PublicAPI]
	public readonly ref struct CadDbObjectInheritorRegister
	{
		#region static fields

		/// <summary>
		/// Looked up by name once per type. Each registration closes the generic definition over
		/// its own type argument.
		/// </summary>
		private static MethodInfo _addEntityInheritorMethod = typeof(ICadDbObjectInheritorRegister).GetMethod(nameof(ICadDbObjectInheritorRegister.AddCadDbEntityInheritor));

		private static MethodInfo _addObjectInheritorMethod = typeof(ICadDbObjectInheritorRegister).GetMethod(nameof(ICadDbObjectInheritorRegister.AddCadDbObjectInheritor));

		#endregion

		[NotNull]
		private readonly ICadDbObjectInheritorRegister _cadDbObjectInheritorRegister;

		internal CadDbObjectInheritorRegister([NotNull] ICadDbObjectInheritorRegister cadDbObjectInheritorRegister)
		{
			Guard.ThrowIf.Argument.IsNull(cadDbObjectInheritorRegister, nameof(cadDbObjectInheritorRegister));

			_cadDbObjectInheritorRegister = cadDbObjectInheritorRegister;
		}

		[NotNull]
		public CadObjectDescriptor AddCadDbEntityInheritor([NotNull] Type cadDbEntityType, [CanBeNull] string dwgClassName = default)
		{
			return RegisterInheritorByType(cadDbEntityType, dwgClassName, _addEntityInheritorMethod);
		}

		[NotNull]
		public CadObjectDescriptor AddCadDbObjectInheritor([NotNull] Type cadDbObjectType, [CanBeNull] string dwgClassName = default)
		{
			return RegisterInheritorByType(cadDbObjectType, dwgClassName, _addObjectInheritorMethod);
		}

		[NotNull]
		private CadObjectDescriptor RegisterInheritorByType([NotNull] Type type, [CanBeNull] string dwgClassName, [NotNull] MethodInfo method)
		{
			Guard.ThrowIf.Variable.IsNull(type, nameof(type));
			Guard.ThrowIf.Variable.IsNull(method, nameof(method));

			// Example: AddCadDbObjectInheritor(typeof(T), "X") invokes
			// AddCadDbObjectInheritor<T>("X") on the wrapped register, and a null result is turned
			// into an ArgumentNullException. MakeGenericMethod throws if the type breaks the
			// method's generic constraints, and exceptions from the call itself arrive wrapped in
			// a TargetInvocationException.
			return (CadObjectDescriptor)method.MakeGenericMethod(type).Invoke(_cadDbObjectInheritorRegister, new object[] { dwgClassName })
			       ?? throw new ArgumentNullException($"{type.FullName} registration returns null");
		}

		internal void Dispose()
		{ }
	}
}
