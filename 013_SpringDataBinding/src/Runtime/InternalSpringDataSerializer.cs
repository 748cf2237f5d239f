using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using System.Collections.Concurrent;

namespace Spring.DataBinding
{
    /// <summary>
    /// Marks a class that goes over the wire; BindLib writes a worker for each one.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class SerializableClassAttribute : Attribute
    {
    }

    /// <summary>
    /// Base of every request and response message.
    /// </summary>
    public class BaseSerializableData
    {
    }

    /// <summary>
    /// Writes and reads one T; workers hold no state, so a pooled one can serve any request.
    /// </summary>
    public abstract class BaseSerializerWorker<T>
    {
        public abstract void WriteInMemory_WithMemory(ref BinaryWriter inBWriter, T inData);
        public abstract T ReadInMemory_WithMemory(ref BinaryReader inReader);
    }

    /// <summary>
    /// The table's view of a worker pool, whatever the worker's type.
    /// </summary>
    public abstract class BaseSerializer_ManagerWrapper
    {
        public abstract object GetFreeWorker();
        public abstract void RecycleWorker(object inWorker);
    }

    /// <summary>
    /// A pool of W workers. Requests run on their own tasks, so every use of the pool is locked.
    /// </summary>
    public class BaseSerializer_Manager<W> : BaseSerializer_ManagerWrapper where W : class, new()
    {
        const int InitialWorkerCount = 4;

        Stack<W> FreeWorkers = new Stack<W>();

        public BaseSerializer_Manager<W> Initialize()
        {
            lock (FreeWorkers)
            {
                for (int i = 0; i < InitialWorkerCount; i++)
                {
                    FreeWorkers.Push(new W());
                }
            }
            return this;
        }

        /// <summary>
        /// Never blocks: an empty pool makes a new worker, so a worker lost to a failed write is replaced.
        /// </summary>
        public override object GetFreeWorker()
        {
            lock (FreeWorkers)
            {
                if (FreeWorkers.Count > 0)
                {
                    return FreeWorkers.Pop();
                }
            }
            return new W();
        }

        public override void RecycleWorker(object inWorker)
        {
            lock (FreeWorkers)
            {
                FreeWorkers.Push((W)inWorker);
            }
        }
    }

    public class InternalSpringDataSerializer
    {
        /// <summary>
        /// One manager per data type, filled by each data assembly's Entry.InitializeDataAndWorkers.
        /// </summary>
        public static ConcurrentDictionary<Type, BaseSerializer_ManagerWrapper> AllBaseSerializerManagers = new ConcurrentDictionary<Type, BaseSerializer_ManagerWrapper>();

        static HashSet<Assembly> InitializedAssemblies = new HashSet<Assembly>();

        /// <summary>
        /// Runs Entry.InitializeDataAndWorkers() once for each loaded assembly that has one. The runtime
        /// cannot reference the data assemblies, so they are found by reflection; a later call picks up
        /// assemblies loaded since.
        /// </summary>
        public static void InitializeManagers()
        {
            lock (InitializedAssemblies)
            {
                foreach (Assembly LocalAssembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (LocalAssembly.IsDynamic || !InitializedAssemblies.Add(LocalAssembly))
                    {
                        continue;
                    }
                    Type[] LocalTypes;
                    try
                    {
                        LocalTypes = LocalAssembly.GetExportedTypes();
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    foreach (Type LocalType in LocalTypes)
                    {
                        if (LocalType.Name != "Entry")
                        {
                            continue;
                        }
                        MethodInfo LocalInit = LocalType.GetMethod("InitializeDataAndWorkers", BindingFlags.Public | BindingFlags.Static, null, Type.EmptyTypes, null);
                        if (LocalInit != null)
                        {
                            LocalInit.Invoke(null, null);
                        }
                    }
                }
            }
        }

        public static void RecycleWorker<T>(BaseSerializerWorker<T> inWorker)
        {
            AllBaseSerializerManagers[typeof(T)].RecycleWorker(inWorker);
        }
    }

    public class Utils
    {
        public static void SerializeWithWorker<T>(ref BinaryWriter inBWriter, T inData)
        {
            BaseSerializerWorker<T> LocalWorker = (BaseSerializerWorker<T>)InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(T)].GetFreeWorker();
            LocalWorker.WriteInMemory_WithMemory(ref inBWriter, inData);
            InternalSpringDataSerializer.RecycleWorker<T>(LocalWorker);
        }

        public static T DeserializeWithWorker<T>(ref BinaryReader inReader)
        {
            BaseSerializerWorker<T> LocalWorker = (BaseSerializerWorker<T>)InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(T)].GetFreeWorker();
            T LocalData = LocalWorker.ReadInMemory_WithMemory(ref inReader);
            InternalSpringDataSerializer.RecycleWorker<T>(LocalWorker);
            return LocalData;
        }
    }
}
