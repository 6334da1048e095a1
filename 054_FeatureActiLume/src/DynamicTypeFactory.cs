using System;
using System.Collections;
using System.Reflection;
using System.Reflection.Emit;

/// <summary>
/// Creates delegate types and delegate factory types dynamically using reflection emission.
/// </summary>
internal sealed class DynamicTypeFactory
{

	#region Operations

	/// <summary>
	/// Creates an object that can produce delegates from the given dynamic method.
	/// </summary>
	/// <param name="method">Method to create a delegate from.</param>
	/// <param name="type">Delegate type.</param>
	/// <returns>Instance of the generated factory type.</returns>
	internal object CreateDelegateInstance(DynamicMethod method, Type type)
	{
		string name = Guid.NewGuid().ToString();

		TypeBuilder bld = module.DefineType(name, TypeAttributes.Public | TypeAttributes.Sealed | TypeAttributes.AutoClass, typeof(object));
		FieldBuilder methodField = bld.DefineField(name.Substring(0, 4), typeof(DynamicMethod), FieldAttributes.Private);
		FieldBuilder typeField = bld.DefineField(name.Substring(4, 4), typeof(Type), FieldAttributes.Private);

		ConstructorBuilder cons = bld.DefineConstructor(MethodAttributes.Public | MethodAttributes.HideBySig, System.Reflection.CallingConventions.Standard, new Type[] { typeof(DynamicMethod), typeof(Type) });
		ConstructorInfo objCons = typeof(object).GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[0], null);
		ILGenerator gen = cons.GetILGenerator();

		gen.Emit(OpCodes.Ldarg_0);
		gen.Emit(OpCodes.Call, objCons);

		gen.Emit(OpCodes.Ldarg_0);
		gen.Emit(OpCodes.Ldarg_1);
		gen.Emit(OpCodes.Stfld, methodField);

		gen.Emit(OpCodes.Ldarg_0);
		gen.Emit(OpCodes.Ldarg_2);
		gen.Emit(OpCodes.Stfld, typeField);

		gen.Emit(OpCodes.Ret);

		MethodBuilder cloneMeth = bld.DefineMethod(method.Name, MethodAttributes.Public | MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig, typeof(Delegate), new Type[] { typeof(object) });
		gen = cloneMeth.GetILGenerator();

		MethodInfo dlgtor = typeof(DynamicMethod).GetMethod("CreateDelegate", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(Type), typeof(object) }, null);
		gen.Emit(OpCodes.Ldarg_0);
		gen.Emit(OpCodes.Ldfld, methodField);
		gen.Emit(OpCodes.Ldarg_0);
		gen.Emit(OpCodes.Ldfld, typeField);
		gen.Emit(OpCodes.Ldarg_1);
		gen.Emit(OpCodes.Callvirt, dlgtor);
		gen.Emit(OpCodes.Ret);

		return Activator.CreateInstance(bld.CreateType(), new object[] { method, type });
	}

	/// <summary>
	/// Retrieves or creates a delegate type for a given return type and its parameter types.
	/// </summary>
	/// <param name="name">Name of the delegate type to create.</param>
	/// <param name="returnType">Return type of the delegate.</param>
	/// <param name="parameterTypes">Array of parameter types the delegate should have.</param>
	/// <returns>Delegate type.</returns>
	internal Type GetOrCreateDelegateType(string name, Type returnType, Type[] parameterTypes)
	{
		string wellKnown = GetSignature(returnType, parameterTypes);
		Type delegateTypeInfo = (Type) typeCache[wellKnown];

		if (delegateTypeInfo != null)
			return delegateTypeInfo;

		delegateTypeInfo = CreateDelegateType(name, returnType, parameterTypes);
		typeCache[wellKnown] = delegateTypeInfo;
		return delegateTypeInfo;
	}

	#endregion Operations

	#region Implementation

	/// <summary>
	/// Creates a delegate type for a given return type and set of parameter types.
	/// </summary>
	/// <param name="name">Name of the delegate type.</param>
	/// <param name="returnType">Return type of the delegate.</param>
	/// <param name="types">Array of parameter types the delegate should have.</param>
	/// <returns>Delegate type.</returns>
	private Type CreateDelegateType(string name, Type returnType, Type[] types)
	{
		TypeBuilder delegateTypeBuilder = module.DefineType(name, TypeAttributes.Public |
			TypeAttributes.Sealed | TypeAttributes.AutoClass, typeof(System.MulticastDelegate));
		delegateTypeBuilder.DefineConstructor(MethodAttributes.RTSpecialName | MethodAttributes.HideBySig | MethodAttributes.Public, CallingConventions.Standard, new Type[] { typeof(object), typeof(System.IntPtr) }).SetImplementationFlags(MethodImplAttributes.Runtime | MethodImplAttributes.Managed);

		delegateTypeBuilder.DefineMethod("Invoke", MethodAttributes.HideBySig | MethodAttributes.Virtual | MethodAttributes.Public | MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.VtableLayoutMask, returnType, types).SetImplementationFlags(MethodImplAttributes.Runtime | MethodImplAttributes.Managed);

		return delegateTypeBuilder.CreateType();
	}

	#region Static

	/// <summary>
	/// Generates a signature string for the given return type and parameter types.
	/// </summary>
	/// <param name="source">Return type of the delegate.</param>
	/// <param name="arguments">Array of parameter types the delegate serves.</param>
	/// <returns>Signature string.</returns>
	private static string GetSignature(Type source, Type[] arguments)
	{
		if (arguments.Length == 0)
			return source.FullName;

		System.Text.StringBuilder parameterNamesBuilder = new System.Text.StringBuilder();
		parameterNamesBuilder.Append(source.FullName);

		for (int i = 0; i < arguments.Length; i++)
		{
			parameterNamesBuilder.Append(arguments[i].FullName);
		}
		return parameterNamesBuilder.ToString();
	}

	#endregion Static

	#endregion Implementation

	private ModuleBuilder module;

	/// <summary>
	/// Caches delegate types.
	/// </summary>
	private Hashtable typeCache;

	/// <summary>
	/// The module holding the generated types.
	/// </summary>
	public System.Reflection.Module GeneratedModule;

	#region Construction

	/// <summary>
	/// Creates a new instance of <see cref="DynamicTypeFactory" /> class.
	/// </summary>
	public DynamicTypeFactory()
	{
		typeCache = new Hashtable();

		string assemblyName = Guid.NewGuid().ToString();
		AssemblyName name = new AssemblyName(assemblyName);
		name.Version = new System.Version(1, 0, 0, 0);

		AssemblyBuilder assemblyBuilder = System.AppDomain.CurrentDomain.DefineDynamicAssembly(name, AssemblyBuilderAccess.Run);
		module = assemblyBuilder.DefineDynamicModule(assemblyName, false);

		System.Reflection.Module[] moduleList = module.Assembly.GetModules();
		GeneratedModule = moduleList[0];
	}

	#endregion Construction
}
