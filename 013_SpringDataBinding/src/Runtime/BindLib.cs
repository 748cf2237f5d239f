/*
 * Generates C# source text for a serializer worker for each class marked with
 * SerializableClassAttribute in an assembly, and prints it to standard output.
 * DumpSerializableClass picks and orders the types, DumpWorker emits one class per type with a
 * write method and a read method, and DumpMember emits the lines for each member in both methods.
 * Both methods go through the members in the same order, so the reader consumes bytes in the order
 * the writer produced them. Aliases both names the built-in types and decides which members become
 * a single BinaryWriter.Write or BinaryReader.Read call. Marked classes, and arrays or Lists of
 * them, borrow a pooled worker in the generated code and give it back afterwards, while members of
 * any other type get a comment line instead of code.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;

namespace Spring.DataBinding
{
    /// <summary>
    /// Writes the C# source of a worker for every [SerializableClass] type, in the layout of Workers/_Serializer.cs.
    /// </summary>
    public class BindLib
    {
        /// <summary>
        /// Each key has a BinaryWriter.Write overload and a matching BinaryReader method whose name
        /// is "Read" plus the key's Type.Name, for example typeof(int).Name is "Int32", which gives
        /// ReadInt32, and typeof(bool) gives ReadBoolean.
        /// </summary>
        static Dictionary<Type, string> Aliases = new Dictionary<Type, string>
        {
            { typeof(bool), "bool" }, { typeof(byte), "byte" }, { typeof(sbyte), "sbyte" }, { typeof(char), "char" },
            { typeof(short), "short" }, { typeof(ushort), "ushort" }, { typeof(int), "int" }, { typeof(uint), "uint" },
            { typeof(long), "long" }, { typeof(ulong), "ulong" }, { typeof(float), "float" }, { typeof(double), "double" },
            { typeof(decimal), "decimal" }, { typeof(string), "string" }
        };

        /// <summary>
        /// Prints the workers of inAssembly to standard output, ordered by worker name.
        /// </summary>
        public static void DumpSerializableClass(Assembly inAssembly)
        {
            TextWriter Out = Console.Out;
            Out.WriteLine("using System.IO;");
            Out.WriteLine("using Spring.DataBinding.Data;");
            Out.WriteLine("using System.Runtime.CompilerServices;");
            Out.WriteLine("using System.Collections.Generic;");
            Out.WriteLine();
            Out.WriteLine("namespace Spring.DataBinding.Workers");
            Out.WriteLine("{");
            // The attribute must be declared on the class itself, not inherited. Sorting is
            // ordinal, so "Zeta_SerializerWork" comes before "alpha_SerializerWork" because
            // uppercase letters sort below lowercase ones.
            List<Type> LocalTypes = inAssembly.GetTypes()
                .Where(t => t.IsClass && t.IsDefined(typeof(SerializableClassAttribute), false))
                .OrderBy(t => t.Name + "_SerializerWork", StringComparer.Ordinal).ToList();
            for (int i = 0; i < LocalTypes.Count; i++)
            {
                // Puts a blank line between workers, but none before the first.
                if (i > 0)
                {
                    Out.WriteLine();
                }
                DumpWorker(Out, LocalTypes[i]);
            }
            Out.WriteLine("}");
            Out.Flush();
        }

        static void DumpWorker(TextWriter Out, Type inType)
        {
            string T = TypeName(inType);
            // Sorting by MetadataToken keeps the declaration order within fields and within
            // properties. Field tokens (table 0x04) are all lower than property tokens (table
            // 0x17), so every field is handled before every property.
            List<MemberInfo> LocalMembers = inType.GetFields(BindingFlags.Public | BindingFlags.Instance).Cast<MemberInfo>()
                .Concat(inType.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0))
                .OrderBy(m => m.MetadataToken).ToList();
            Out.WriteLine("    public class " + T + "_SerializerWork : BaseSerializerWorker<" + T + ">");
            Out.WriteLine("    {");
            Out.WriteLine("        public override void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, " + T + " inData)");
            Out.WriteLine("        {");
            foreach (MemberInfo LocalMember in LocalMembers)
            {
                DumpMember(Out, LocalMember.Name, MemberType(LocalMember), true);
            }
            Out.WriteLine("        }");
            Out.WriteLine("        public override " + T + " ReadInMemory_WithMemory(ref BinaryReader inReader)");
            Out.WriteLine("        {");
            // The generated read method needs T to have a public parameterless constructor.
            Out.WriteLine("            " + T + " TempVal = new " + T + "();");
            foreach (MemberInfo LocalMember in LocalMembers)
            {
                DumpMember(Out, LocalMember.Name, MemberType(LocalMember), false);
            }
            Out.WriteLine("            return TempVal;");
            Out.WriteLine("        }");
            Out.WriteLine("    }");
        }

        static Type MemberType(MemberInfo inMember)
        {
            // The members come only from GetFields and GetProperties, so any member that is not a
            // FieldInfo is a PropertyInfo.
            return inMember is FieldInfo ? ((FieldInfo)inMember).FieldType : ((PropertyInfo)inMember).PropertyType;
        }

        static string TypeName(Type inType)
        {
            // Other types fall through to their bare Name, with no namespace, so the generated
            // code relies on its own using lines.
            if (Aliases.ContainsKey(inType))
            {
                return Aliases[inType];
            }
            if (inType.IsArray)
            {
                return TypeName(inType.GetElementType()) + "[]";
            }
            if (inType.IsGenericType)
            {
                // Drops the arity suffix: List<int> has the Name "List`1", which becomes "List"
                // and then "List<int>".
                string LocalName = inType.Name.Substring(0, inType.Name.IndexOf('`'));
                return LocalName + "<" + string.Join(", ", inType.GetGenericArguments().Select(TypeName)) + ">";
            }
            return inType.Name;
        }

        static bool IsNested(Type inType)
        {
            // This is the same test DumpSerializableClass uses to pick types, so any member of a
            // marked class type gets a worker when that class's assembly is dumped.
            return inType.IsClass && inType.IsDefined(typeof(SerializableClassAttribute), false);
        }

        static void DumpMember(TextWriter Out, string F, Type inType, bool inWrite)
        {
            string I = "            ";
            // Holds the element type for arrays and List<T> and is null otherwise, so other
            // generic collections reach the unsupported branch.
            Type LocalElement = inType.IsArray ? inType.GetElementType()
                : inType.IsGenericType && inType.GetGenericTypeDefinition() == typeof(List<>) ? inType.GetGenericArguments()[0] : null;
            if (Aliases.ContainsKey(inType))
            {
                Out.WriteLine(inWrite ? I + "inBWriter.Write(inData." + F + ");"
                    : I + "TempVal." + F + " = inReader.Read" + inType.Name + "();");
            }
            else if (inType.IsEnum)
            {
                // An enum is written as a 4-byte int and cast back to the enum type on read.
                Out.WriteLine(inWrite ? I + "inBWriter.Write((int)inData." + F + ");"
                    : I + "TempVal." + F + " = (" + TypeName(inType) + ")inReader.ReadInt32();");
            }
            else if (inType == typeof(DateTime))
            {
                // Only Ticks are stored, so a read DateTime comes back with Kind Unspecified.
                Out.WriteLine(inWrite ? I + "inBWriter.Write(inData." + F + ".Ticks);"
                    : I + "TempVal." + F + " = new System.DateTime(inReader.ReadInt64());");
            }
            else if (IsNested(inType))
            {
                string X = TypeName(inType);
                // The local names carry the member name, so two nested members in one method get
                // separate variables.
                DumpGetWorker(Out, F, X);
                if (inWrite)
                {
                    // A null member is replaced by a new instance on the caller's object before it
                    // is written, so the reader always finds an instance's bytes.
                    DumpNullDefault(Out, F, "new " + X + "()");
                    Out.WriteLine(I + "LocalWorker_" + F + ".WriteInMemory_WithMemory(ref inBWriter, inData." + F + ");");
                }
                else
                {
                    Out.WriteLine(I + "TempVal." + F + " = LocalWorker_" + F + ".ReadInMemory_WithMemory(ref inReader);");
                }
                // Emitted in both methods, after the write or the read, so the borrowed worker
                // goes back to its pool.
                Out.WriteLine(I + "InternalSpringDataSerializer.RecycleWorker<" + X + ">(LocalWorker_" + F + ");");
            }
            else if (LocalElement != null && (Aliases.ContainsKey(LocalElement) || IsNested(LocalElement)))
            {
                string X = TypeName(LocalElement);
                bool LocalNested = IsNested(LocalElement);
                // Arrays expose Length and Lists expose Count.
                string LocalCount = inType.IsArray ? "Length" : "Count";
                if (LocalNested)
                {
                    DumpGetWorker(Out, F, X);
                }
                if (inWrite)
                {
                    if (LocalNested)
                    {
                        // Collections of alias types get no null default.
                        DumpNullDefault(Out, F, inType.IsArray ? "new " + X + "[0]" : "new List<" + X + ">()");
                    }
                    Out.WriteLine(I + "inBWriter.Write(inData." + F + "." + LocalCount + ");");
                    Out.WriteLine(I + "for (int TempVal = 0; TempVal < inData." + F + "." + LocalCount + "; TempVal++)");
                    Out.WriteLine(I + "{");
                    Out.WriteLine(I + (LocalNested ? "    LocalWorker_" + F + ".WriteInMemory_WithMemory(ref inBWriter, inData." + F + "[TempVal]);"
                        : "    inBWriter.Write(inData." + F + "[TempVal]);"));
                    Out.WriteLine(I + "}");
                }
                else
                {
                    // For an array, the read code fills a local List and converts it with ToArray;
                    // a List is filled directly in the member.
                    string LocalList = inType.IsArray ? "LocalList_" + F : "TempVal." + F;
                    Out.WriteLine(I + "int LocalCount_" + F + " = inReader.ReadInt32();");
                    // The generated code rejects a negative count; a count of 0 yields an empty
                    // collection.
                    Out.WriteLine(I + "if (LocalCount_" + F + " < 0)");
                    Out.WriteLine(I + "{");
                    Out.WriteLine(I + "    throw new InvalidDataException();");
                    Out.WriteLine(I + "}");
                    Out.WriteLine(I + (inType.IsArray ? "List<" + X + "> " : "") + LocalList + " = new List<" + X + ">();");
                    Out.WriteLine(I + "for (int i = 0; i < LocalCount_" + F + "; i++)");
                    Out.WriteLine(I + "{");
                    Out.WriteLine(I + "    " + LocalList + ".Add(" + (LocalNested ? "LocalWorker_" + F + ".ReadInMemory_WithMemory(ref inReader)"
                        : "inReader.Read" + LocalElement.Name + "()") + ");");
                    Out.WriteLine(I + "}");
                    if (inType.IsArray)
                    {
                        Out.WriteLine(I + "TempVal." + F + " = LocalList_" + F + ".ToArray();");
                    }
                }
                if (LocalNested)
                {
                    Out.WriteLine(I + "InternalSpringDataSerializer.RecycleWorker<" + X + ">(LocalWorker_" + F + ");");
                }
            }
            else
            {
                // The member is not written, and on read it keeps the value the constructor gave
                // it.
                Out.WriteLine(I + "// " + F + ": " + TypeName(inType) + " is not supported by BindLib; write it by hand");
            }
        }

        static void DumpGetWorker(TextWriter Out, string F, string X)
        {
            // At run time the generated code needs the table to already hold a manager for X.
            Out.WriteLine("            BaseSerializer_ManagerWrapper LocalManager_" + F + " = InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(" + X + ")];");
            Out.WriteLine("            BaseSerializerWorker<" + X + "> LocalWorker_" + F + " = (BaseSerializerWorker<" + X + ">)LocalManager_" + F + ".GetFreeWorker();");
        }

        static void DumpNullDefault(TextWriter Out, string F, string inDefault)
        {
            Out.WriteLine("            if (inData." + F + " == null)");
            Out.WriteLine("            {");
            Out.WriteLine("                inData." + F + " = " + inDefault + ";");
            Out.WriteLine("            }");
        }
    }
}
