/*
 * Under Mono, adds an AssemblyResolve handler that answers for assemblies QuaveNix.exe references
 * but the runtime cannot find, by building in memory an assembly of empty types with the same full
 * names. Install runs as a module initializer and is guarded by a flag, so the handler is added
 * once, and each shell built is cached by name so it is built once. Build scans QuaveNix.exe's
 * metadata: SignatureTypes decodes every signature to learn which references are used as value
 * types, interface implementations mark interfaces, and explicit implementations give the methods
 * those interfaces need. Every type reference scoped to the requested assembly then becomes an
 * interface, a struct or a DependencyObject class.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Reflection.Metadata;
using System.Reflection.Metadata.Ecma335;
using System.Reflection.PortableExecutable;
using System.Runtime.CompilerServices;

namespace QuaveNix.Tests
{
    /// <summary>
    /// Mono has no WPF, so the types of QuaveNix.exe that derive from a WPF class or implement a WPF
    /// interface (windows, converters) cannot load. EF6 reads every type of the entity assembly when
    /// it builds its model, and under Mono the ReflectionTypeLoadException gets past EF's catch
    /// (Mono's Assembly.DefinedTypes is lazy), so no context could be used. Under Mono this gives the
    /// missing WPF assemblies as empty shells of the WPF types QuaveNix.exe names, so its types load
    /// (before any test runs). Nothing of WPF runs: a method that calls into WPF still fails.
    /// </summary>
    internal static class WpfTypeShells
    {
        /// <summary>
        /// Keyed by simple assembly name; it is also the lock object shared by Install and the
        /// resolve handler.
        /// </summary>
        private static readonly Dictionary<string, Assembly> shells = new Dictionary<string, Assembly>();
        /// <summary>
        /// Set under the lock so that a second Install call returns at once.
        /// </summary>
        private static bool installed;

        [ModuleInitializer]
        internal static void Install()
        {
            lock (shells)
            {
                // Off Mono the type Mono.Runtime is absent, so nothing is installed.
                if (installed || Type.GetType("Mono.Runtime") == null)
                    return;
                installed = true;
                // The file of the assembly holding Payer is what Build reads, and its reference
                // list limits which names the handler answers.
                string program = typeof(QuaveNix.Data.Payer).Assembly.Location;
                var references = new HashSet<string>(typeof(QuaveNix.Data.Payer).Assembly.GetReferencedAssemblies().Select(a => a.Name));
                AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
                {
                    // Only the program's own references that Mono lacks (PresentationFramework,
                    // PresentationCore, System.Windows.Controls.Ribbon, ...).
                    var name = new AssemblyName(e.Name);
                    // A name the program does not reference gets null, so the load goes on as if
                    // the handler were not there.
                    if (!references.Contains(name.Name))
                        return null;
                    lock (shells)
                    {
                        // Build runs under the lock, so two threads asking for the same name
                        // receive one shell.
                        if (!shells.TryGetValue(name.Name, out var shell))
                            shells[name.Name] = shell = Build(name, program);
                        return shell;
                    }
                };
            }
        }

        /// <summary>
        /// Every WPF type the program names, as an interface (implemented by a program type), a
        /// struct (named as a value type in a signature) or else a class.
        /// </summary>
        private static Assembly Build(AssemblyName name, string program)
        {
            // A run-only dynamic assembly carrying the requested name, so it can stand in for the
            // reference.
            var assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(name, AssemblyBuilderAccess.Run);
            var module = assembly.DefineDynamicModule(name.Name);
            using (var pe = new PEReader(File.OpenRead(program)))
            {
                var reader = pe.GetMetadataReader();
                var types = new SignatureTypes();
                var interfaces = new HashSet<EntityHandle>();
                var methods = new List<MemberReference>();
                // One pass over the program's own types collects implemented interfaces and
                // explicit implementations whose declaration is a member reference, and decodes
                // field and method signatures so that value-type uses are recorded.
                foreach (var definition in reader.TypeDefinitions.Select(reader.GetTypeDefinition))
                {
                    foreach (var implementation in definition.GetInterfaceImplementations())
                        interfaces.Add(reader.GetInterfaceImplementation(implementation).Interface);
                    foreach (var implementation in definition.GetMethodImplementations())
                        if (reader.GetMethodImplementation(implementation).MethodDeclaration is var declaration && declaration.Kind == HandleKind.MemberReference)
                            methods.Add(reader.GetMemberReference((MemberReferenceHandle)declaration));
                    foreach (var field in definition.GetFields())
                        reader.GetFieldDefinition(field).DecodeSignature(types, null);
                    foreach (var method in definition.GetMethods())
                        reader.GetMethodDefinition(method).DecodeSignature(types, null);
                }
                // The decoded results are thrown away; only the ValueTypes set these calls fill
                // matters.
                foreach (var member in reader.MemberReferences.Select(reader.GetMemberReference))
                    if (member.GetKind() == MemberReferenceKind.Method) member.DecodeMethodSignature(types, null); else member.DecodeFieldSignature(types, null);
                // Metadata rows are numbered from 1, so Range(1, count) turns each row of these
                // tables into a handle.
                foreach (var h in Enumerable.Range(1, reader.GetTableRowCount(TableIndex.TypeSpec)).Select(MetadataTokens.TypeSpecificationHandle))
                    reader.GetTypeSpecification(h).DecodeSignature(types, null);
                foreach (var h in Enumerable.Range(1, reader.GetTableRowCount(TableIndex.MethodSpec)).Select(MetadataTokens.MethodSpecificationHandle))
                    reader.GetMethodSpecification(h).DecodeSignature(types, null);
                // Only local-variable signatures are decoded here, since other standalone
                // signatures have a different layout.
                foreach (var h in Enumerable.Range(1, reader.GetTableRowCount(TableIndex.StandAloneSig)).Select(MetadataTokens.StandaloneSignatureHandle))
                    if (reader.GetStandaloneSignature(h).GetKind() == StandaloneSignatureKind.LocalVariables)
                        reader.GetStandaloneSignature(h).DecodeLocalSignature(types, null);

                var dependencyObject = typeof(System.Windows.DependencyObject);
                foreach (var h in reader.TypeReferences)
                {
                    var reference = reader.GetTypeReference(h);
                    // Only references scoped to the requested assembly get a shell; a nested
                    // type's reference is scoped to another type reference and is skipped.
                    if (reference.ResolutionScope.Kind != HandleKind.AssemblyReference
                        || reader.GetString(reader.GetAssemblyReference((AssemblyReferenceHandle)reference.ResolutionScope).Name) != name.Name)
                        continue;
                    // The shell takes the reference's full name so that the program's reference
                    // resolves to it.
                    string fullName = reader.GetString(reference.Namespace) + "." + reader.GetString(reference.Name);
                    TypeBuilder type;
                    // Interface is checked before value type, and a reference that is neither
                    // becomes a class.
                    if (interfaces.Contains(h))
                    {
                        type = module.DefineType(fullName, TypeAttributes.Public | TypeAttributes.Interface | TypeAttributes.Abstract);
                        // Members the program implements explicitly (IStyleConnector.Connect) must exist.
                        foreach (var member in methods.Where(m => m.Parent == (EntityHandle)h))
                        {
                            // The shell method takes the member reference's name and its decoded
                            // return and parameter types.
                            var signature = member.DecodeMethodSignature(types, null);
                            type.DefineMethod(reader.GetString(member.Name), MethodAttributes.Public | MethodAttributes.Abstract | MethodAttributes.Virtual | MethodAttributes.NewSlot | MethodAttributes.HideBySig,
                                signature.ReturnType, signature.ParameterTypes.ToArray());
                        }
                    }
                    else if (types.ValueTypes.Contains(h))
                        type = module.DefineType(fullName, TypeAttributes.Public | TypeAttributes.Sealed | TypeAttributes.SequentialLayout, typeof(ValueType));
                    else
                        type = module.DefineType(fullName, TypeAttributes.Public | TypeAttributes.Class, dependencyObject);
                    // A backtick marks a generic name and the digits after it give the arity: a
                    // name ending in `2 gets parameters T0 and T1.
                    int tick = fullName.IndexOf('`');
                    if (tick > 0)
                        type.DefineGenericParameters(Enumerable.Range(0, int.Parse(fullName.Substring(tick + 1))).Select(i => "T" + i).ToArray());
                    // Each type is finished inside the loop, so every shell exists before the
                    // assembly is handed back.
                    type.CreateType();
                }
            }
            return assembly;
        }

        /// <summary>
        /// Records the type references named as value types. Gives the parameter types of a shell
        /// interface method: primitives as themselves, anything else as object.
        /// </summary>
        private sealed class SignatureTypes : ISignatureTypeProvider<Type, object>
        {
            /// <summary>
            /// Filled as a side effect of decoding: a handle lands here when any signature names it
            /// with the value-type tag.
            /// </summary>
            public readonly HashSet<EntityHandle> ValueTypes = new HashSet<EntityHandle>();

            /// <summary>
            /// PrimitiveTypeCode names match System type names such as Int32 or String, so
            /// "System." plus the code finds the type; a code with no such type falls back to
            /// object.
            /// </summary>
            public Type GetPrimitiveType(PrimitiveTypeCode typeCode) =>
                typeCode == PrimitiveTypeCode.Void ? typeof(void) : Type.GetType("System." + typeCode) ?? typeof(object);
            public Type GetTypeFromReference(MetadataReader reader, TypeReferenceHandle handle, byte rawTypeKind)
            {
                // rawTypeKind carries the signature's own value-type or class tag for the
                // reference.
                if (rawTypeKind == (byte)SignatureTypeKind.ValueType)
                    ValueTypes.Add(handle);
                return typeof(object);
            }
            /// <summary>
            /// Every definition and constructed type maps to object; the shells need only the
            /// value-type tags recorded above.
            /// </summary>
            public Type GetTypeFromDefinition(MetadataReader reader, TypeDefinitionHandle handle, byte rawTypeKind) => typeof(object);
            public Type GetTypeFromSpecification(MetadataReader reader, object context, TypeSpecificationHandle handle, byte rawTypeKind) => typeof(object);
            public Type GetSZArrayType(Type elementType) => typeof(object);
            public Type GetArrayType(Type elementType, ArrayShape shape) => typeof(object);
            public Type GetByReferenceType(Type elementType) => typeof(object);
            public Type GetPointerType(Type elementType) => typeof(object);
            public Type GetGenericInstantiation(Type genericType, ImmutableArray<Type> typeArguments) => typeof(object);
            public Type GetGenericMethodParameter(object context, int index) => typeof(object);
            public Type GetGenericTypeParameter(object context, int index) => typeof(object);
            public Type GetFunctionPointerType(MethodSignature<Type> signature) => typeof(object);
            /// <summary>
            /// Custom modifiers are dropped and the underlying type kept.
            /// </summary>
            public Type GetModifiedType(Type modifier, Type unmodified, bool isRequired) => unmodified;
            /// <summary>
            /// A pinned local decodes as its element type.
            /// </summary>
            public Type GetPinnedType(Type elementType) => elementType;
        }
    }
}
