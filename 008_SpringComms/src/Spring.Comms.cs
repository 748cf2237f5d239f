/*
 * Holds shared building blocks of the comms layer. EntryHandler keeps a name-to-type registry and
 * creates packets from JSON. DataPacket and DataPacketClient are base classes that remember the
 * last JSON they wrote or received, and ErrorFactory gathers error messages per object into
 * ErrorDataPacket instances. Each manager is a singleton created on first access of its Singleton
 * property. A packet built by EntryHandler.DeserializeJSON gets its fields only through an
 * override of DataPacket.DeserializeJSON, since the base method just stores the text.
 */
using Spring.Comms.Utils;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

using System.Timers;
using Spring.DataBinding;
using Spring.Comms.Errors;
using Spring.DataBinding.Data;

using Newtonsoft.Json;
using System.Runtime.CompilerServices;

using Spring.Comms.TCP;


namespace Spring.Comms
{
    public class EntryHandler
    {
        private static EntryHandler EManager;

        public static EntryHandler Singleton
        {
            get
            {
                if (EManager == null) EManager = new EntryHandler();
                return EManager;
            }
        }

        /// <summary>
        /// Keyed by type name or by a name chosen by the caller; a type is stored under at most one
        /// name.
        /// </summary>
        Dictionary<string, Type> InstanceCreators = new Dictionary<string, Type>();

        private EntryHandler()
        {

        }

        public void AddRequestEntry<T>()
        {
            Type TheType = typeof(T);
            // A type already present under any name is skipped, so a second call for it changes
            // nothing. A new type under a name already taken replaces the earlier entry.
            if (InstanceCreators.ContainsValue(TheType)) return;
            string TypeString = TheType.Name;
            InstanceCreators[TypeString] = TheType;
        }

        public void AddRequestEntry<T>(string manulName)
        {
            Type TheType = typeof(T);
            if (InstanceCreators.ContainsValue(TheType)) return;
            // Same rule as above, but keyed by manulName instead of the type name.
            string TypeString = manulName;
            InstanceCreators[TypeString] = TheType;
        }

        public void AddRequestEntry(DataPacket inObj)
        {
            Type TheType = inObj.GetType();
            if (InstanceCreators.ContainsValue(TheType)) return;
            string TypeString = TheType.Name;
            InstanceCreators[TypeString] = TheType;
        }

        //To Handler
        public string SerializeJSON(DataPacket inHandler)
        {
            return  inHandler.SerializeJSON();
        }

        //From Handler
        public T DeserializeJSON<T>( string inJSON)
        {
            // T must be a DataPacket subclass with a public parameterless constructor; otherwise
            // Activator or the cast throws.
            DataPacket obj = (DataPacket)Activator.CreateInstance(typeof(T));
            obj.DeserializeJSON(inJSON);
            return (T)(object)obj;
        }
      
    }


    [Android.Runtime.PreserveAttribute(AllMembers = true)]
    public class DataPacket
    {
        /// <summary>
        /// JsonIgnore keeps the last JSON text and the public key out of the serialized packet.
        /// </summary>
        [JsonIgnore]
        string encodedData = "";
        [JsonIgnore]
        internal String EncodedData
        {
            get { return encodedData; }
            set { encodedData = value; }
        }
        [JsonIgnore]
        string publicKey = "";
        [JsonIgnore]
        internal String PublicKey
        {
            get { return publicKey; }
            set { publicKey = value; }
        }

        public virtual string SerializeJSON()
        {
            EncodedData = JsonConvert.SerializeObject(this);
            return EncodedData;
        }

        public virtual string DeepSerializeJSON()
        {

            JsonSerializerSettings _jsonSetting = new JsonSerializerSettings();
            // TypeNameHandling.All writes a $type entry for every object, so the JSON can be read
            // back into the exact runtime types; plain SerializeJSON omits these entries.
            _jsonSetting.TypeNameHandling = TypeNameHandling.All;
            EncodedData = JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.None, _jsonSetting);
            return EncodedData;
        }

        public virtual string DeserializeJSON(string json)
        {
            // The base version only keeps the text and returns an empty string; subclasses must
            // override it to fill their fields.
            EncodedData = json;
            return "";
        }
    }

    class DataPacketClient
    {
        [JsonIgnore]
        internal String EncodedData{get;set;}
        public virtual string SerializeJSON()
        {
            EncodedData = JsonConvert.SerializeObject(this);
            return EncodedData;
        }

        public virtual string DeserializeJSON(string json)
        {
            EncodedData = json;
            return "";
        }


        /// <summary>
        /// Wraps this client packet's last JSON text in a new base DataPacket; nothing else is
        /// copied.
        /// </summary>
        public DataPacket GetHandler()
        {
            DataPacket NewHandler = new DataPacket();
            NewHandler.EncodedData = this.EncodedData;
            return NewHandler;
        }
    }

    public class ErrorFactory
    {
        private static ErrorFactory TheFactory;
        public static ErrorFactory Singleton
        {
            get
            {
                if (TheFactory == null) TheFactory = new ErrorFactory();
                return TheFactory;
            }
        }

        /// <summary>
        /// Keyed by the object the errors belong to, using its Equals and GetHashCode; this class
        /// never removes entries.
        /// </summary>
        public Dictionary<object, ErrorDataPacket> ObjectErrorMap = new Dictionary<object, ErrorDataPacket>();

        private ErrorFactory()
        {

        }

        /// <summary>
        /// Creates the packet on first use, then appends head and body together so the two lists
        /// grow in step.
        /// </summary>
        public void AddError(object inObject, string MessageHead, string MessageBody)
        {
            if (!ObjectErrorMap.ContainsKey(inObject))
            {
                ObjectErrorMap[inObject] = new ErrorDataPacket();
            }

            ObjectErrorMap[inObject].MsgHeadStacks.Add(MessageHead);
            ObjectErrorMap[inObject].MsgBodyStacks.Add(MessageBody);
        }

        public void AddError(object inObject, object mergingObject)
        {
            // Does nothing unless both objects already have entries; the merged object keeps its
            // own entry.
            if (!ObjectErrorMap.ContainsKey(inObject)) return;
            if (!ObjectErrorMap.ContainsKey(mergingObject)) return;

            ObjectErrorMap[inObject].MsgHeadStacks.AddRange(ObjectErrorMap[mergingObject].MsgHeadStacks);
            ObjectErrorMap[inObject].MsgBodyStacks.AddRange(ObjectErrorMap[mergingObject].MsgBodyStacks);
        }

        /// <summary>
        /// Creates an empty packet when needed, so an object can have a payload with no messages.
        /// </summary>
        public void SetErrorPayload(object inObject, Byte Payload)
        {
            if (!ObjectErrorMap.ContainsKey(inObject))
            {
                ObjectErrorMap[inObject] = new ErrorDataPacket();
            }

            ObjectErrorMap[inObject].ErrorPayload = Payload;
        }
    }

    public class CryptManager
    {
        private static CryptManager CyManager;

        public static CryptManager Singleton
        {
            get
            {
                if (CyManager == null) CyManager = new CryptManager();
                return CyManager;
            }
        }

        private CryptManager()
        {

        }

        public string EncodeString(string inString)
        {
            return inString;
        }

        public string DecodeString(string instring)
        {
            return instring;
        }
    }
}
