/*
 * Creates delegate types and small helper classes at runtime inside one in-memory dynamic assembly
 * that each factory instance makes for itself. GetOrCreateType caches each generated delegate type
 * in a Hashtable keyed by the return and parameter type names, and DefineDelegate emits a
 * MulticastDelegate subclass whose constructor and Invoke are supplied by the runtime.
 * CreateBoundInstance emits a class that stores a DynamicMethod and a delegate Type from its
 * constructor. Its one method calls DynamicMethod.CreateDelegate with those values and its
 * argument as the target. Both paths emit into the module builder created by the constructor.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Reflection.Emit;

internal sealed class DynamicTypeFactory
{
    private ModuleBuilder _moduleBuilder;
    /// <summary>
    /// Maps a signature key from GetDelegateKey to the delegate Type built for it.
    /// </summary>
    private Hashtable _delegates;
    public System.Reflection.Module DynamicModule;

    public DynamicTypeFactory()
    {
        _delegates = new Hashtable();

        // A fresh GUID names both the assembly and its module, so every factory gets its own
        // distinct dynamic assembly.
        string name = Guid.NewGuid().ToString();
        AssemblyName assemblyName = new AssemblyName(name);
        assemblyName.Version = new Version(1, 0, 0, 0);

        // Run access keeps the assembly in memory only; it can be executed but not saved.
        AssemblyBuilder assemblyBuilder = AppDomain.CurrentDomain.DefineDynamicAssembly(assemblyName, AssemblyBuilderAccess.Run);
        _moduleBuilder = assemblyBuilder.DefineDynamicModule(name, false);

        System.Reflection.Module[] modules = _moduleBuilder.Assembly.GetModules();
        // The assembly has just this one module, so index 0 is the module defined above.
        this.DynamicModule = modules[0];
    }

    /// <summary>
    /// The cache key ignores name, so a later call with the same signature but a different name
    /// returns the type created under the first name.
    /// </summary>
    internal Type GetOrCreateType(string name, Type returnType, Type[] parameterTypes)
    {
        string key = GetDelegateKey(returnType, parameterTypes);
        // Hashtable yields null for a missing key, which is how a cache miss is detected.
        Type type = (Type)_delegates[key];
        if (type != null)
            return type;

        type = DefineDelegate(name, returnType, parameterTypes);
        _delegates[key] = type;
        return type;
    }

    internal object CreateBoundInstance(DynamicMethod dynamicMethod, Type delegateType)
    {
        // The GUID gives each generated class a unique name within the shared module.
        string typeName = Guid.NewGuid().ToString();
        TypeBuilder builder = _moduleBuilder.DefineType(typeName,
                                                        TypeAttributes.Public | TypeAttributes.Sealed | TypeAttributes.AutoClass,
                                                        typeof(object));

        // FamANDAssem (2) combined with Family (4) gives 6, which equals MethodAttributes.Public,
        // so the constructor is public.
        ConstructorBuilder constructor = builder.DefineConstructor(MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig,
                                                                    CallingConventions.Standard,
                                                                    new Type[] { typeof(DynamicMethod), typeof(Type) });

        ConstructorInfo baseConstructor = typeof(object).GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance,
                                                                         null,
                                                                         new Type[] { },
                                                                         null);

        ILGenerator ilGenerator = constructor.GetILGenerator();
        ilGenerator.Emit(OpCodes.Ldarg_0);
        // Every constructor must first call the base object constructor on this.
        ilGenerator.Emit(OpCodes.Call, baseConstructor);

        // The first eight GUID characters are hex digits, since the first hyphen is at index 8;
        // for example "3f2504e0-..." gives field names "3f25" and "04e0".
        string delegateName = typeName.Substring(0, 4);
        string delegateTypeName = typeName.Substring(4, 4);

        FieldBuilder delegateField = builder.DefineField(delegateName, typeof(DynamicMethod), FieldAttributes.Private);
        FieldBuilder delegateTypeField = builder.DefineField(delegateTypeName, typeof(Type), FieldAttributes.Private);

        // Stores argument 1 (the DynamicMethod) and argument 2 (the delegate Type) in the private
        // fields that the generated method reads later.
        ilGenerator.Emit(OpCodes.Ldarg_0);
        ilGenerator.Emit(OpCodes.Ldarg_1);
        ilGenerator.Emit(OpCodes.Stfld, delegateField);
        ilGenerator.Emit(OpCodes.Ldarg_0);
        ilGenerator.Emit(OpCodes.Ldarg_2);
        ilGenerator.Emit(OpCodes.Stfld, delegateTypeField);
        ilGenerator.Emit(OpCodes.Ret);

        // This is an instance method, so inside it argument 0 is this and argument 1 is the object
        // that becomes the delegate target.
        ilGenerator = builder.DefineMethod(dynamicMethod.Name,
                                 MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig,
                                 typeof(Delegate),
                                 new Type[] { typeof(object) }).GetILGenerator();

        MethodInfo methodInfo = typeof(DynamicMethod).GetMethod("CreateDelegate", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, new Type[] { typeof(Type), typeof(object) }, null);

        // Pushes the stored DynamicMethod, the stored Type and the target, then calls
        // CreateDelegate(Type, object) and returns the resulting Delegate.
        ilGenerator.Emit(OpCodes.Ldarg_0);
        ilGenerator.Emit(OpCodes.Ldfld, delegateField);
        ilGenerator.Emit(OpCodes.Ldarg_0);
        ilGenerator.Emit(OpCodes.Ldfld, delegateTypeField);
        ilGenerator.Emit(OpCodes.Ldarg_1);
        ilGenerator.Emit(OpCodes.Callvirt, methodInfo);
        ilGenerator.Emit(OpCodes.Ret);

        // The instance is returned as a plain object, so the generated method can only be reached
        // through reflection or dynamic binding.
        return Activator.CreateInstance(builder.CreateType(), new object[] { dynamicMethod, delegateType });
    }

    private Type DefineDelegate(string name, Type returnType, Type[] parameterTypes)
    {
        TypeBuilder builder = _moduleBuilder.DefineType(name,
                                                        TypeAttributes.Public | TypeAttributes.Sealed | TypeAttributes.AutoClass,
                                                        typeof(MulticastDelegate));

        // The (object, IntPtr) constructor follows the standard delegate shape; CodeTypeMask has
        // the value 3, the same as Runtime, so the runtime provides the body and no IL is emitted.
        builder.DefineConstructor(MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.RTSpecialName,
                                  CallingConventions.Standard,
                                  new Type[] { typeof(object), typeof(IntPtr) }).SetImplementationFlags(MethodImplAttributes.CodeTypeMask);

        // Invoke is public (2 | 4 = 6), virtual and in a new slot, and uses the requested return
        // and parameter types.
        builder.DefineMethod("Invoke",
                             MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.NewSlot | MethodAttributes.Virtual,
                             returnType, parameterTypes).SetImplementationFlags(MethodImplAttributes.CodeTypeMask);

        return builder.CreateType();
    }

    /// <summary>
    /// Concatenates type full names with no separator, e.g. int(string) gives
    /// "System.Int32System.String"; with no parameters it is only the return type name; a null
    /// array throws at Length.
    /// </summary>
    private static string GetDelegateKey(Type returnType, Type[] parameterTypes)
    {
        if (parameterTypes.Length == 0)
            return returnType.FullName;

        StringBuilder sb = new StringBuilder();
        sb.Append(returnType.FullName);
        foreach (Type type in parameterTypes)
        {
            sb.Append(type.FullName);
        }

        return sb.ToString();
    }
}
