/*
 * Fills InternalSpringDataSerializer.AllBaseSerializerManagers with one serializer manager per
 * data type, keyed by that type's Type object. Each statement builds a BaseSerializer_Manager over
 * a worker class, calls Initialize on it at once and stores what Initialize returns, which the
 * workers later read back as a BaseSerializer_ManagerWrapper. Workers that carry lists, such as
 * the PixBox outbox response workers, fetch the PixPackage entry from this same registry each time
 * they run and take a worker from it with GetFreeWorker. Every entry must therefore be stored
 * before serializing starts, while the order of the statements within this method makes no
 * difference.
 */
using Spring.DataBinding.Data;
using Spring.DataBinding;
using Spring.DataBinding.Workers;

using Spring.DataBinding;
using Spring.DataBinding.Workers;
using Spring.DataBinding.Data;


namespace Spring.Data.Core
{
    /// <summary>
    /// Has no fields or instance members; its one static method is the whole registration step and
    /// shares state only through the static registry it writes.
    /// </summary>
    public class Entry
    {
        /// <summary>
        /// Do a Raw Initialization of Data buffer and Worker Buffers
        /// </summary>
        public static void InitializeDataAndWorkers()
        {
            // Key and worker must agree: a reader that fetches the entry for typeof(T) casts the
            // worker it gets to BaseSerializerWorker<T>, so the worker class paired with a key has
            // to derive from BaseSerializerWorker of that key's type, as AddSAC_SerializerWork
            // does for AddSAC.
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(ErrorDataPacket)] = new BaseSerializer_Manager<ErrorDataPacket_SerializerWork>().Initialize();
            // Request and response types get separate entries, each with its own worker, since
            // each lookup names one exact Type and each worker class is bound to one data type.
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(Get_GameEventGetAllEventsIDsFromVersion)] = new BaseSerializer_Manager<Get_GameEventGetAllEventsIDsFromVersion_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(GameEvents_GetGameEventIDsFromCurrentVersion_Response)] = new BaseSerializer_Manager<GameEvents_GetGameEventIDsFromCurrentVersion_Response_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(Get_GameEventGetEventMetaFromEventID)] = new BaseSerializer_Manager<Get_GameEventGetEventMetaFromEventID_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(Get_GameEventGetEventMetaFromEventID_Response)] = new BaseSerializer_Manager<Get_GameEventGetEventMetaFromEventID_Response_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(LBE_Packet)] = new BaseSerializer_Manager<LBE_Packet_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(Get_GameEventLeaderBoard)] = new BaseSerializer_Manager<Get_GameEventLeaderBoard_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(Get_GameEventLeaderBoard_Response)] = new BaseSerializer_Manager<Get_GameEventLeaderBoard_Response_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(Set_GameEventCollectReward)] = new BaseSerializer_Manager<Set_GameEventCollectReward_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(Set_GameEventCollectReward_Return)] = new BaseSerializer_Manager<Set_GameEventCollectReward_Return_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(Set_GameEventParticipationRequest)] = new BaseSerializer_Manager<Set_GameEventParticipationRequest_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(Set_GameEventParticipationRequest_Return)] = new BaseSerializer_Manager<Set_GameEventParticipationRequest_Return_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(Set_GameEventSubmitEventRequest)] = new BaseSerializer_Manager<Set_GameEventSubmitEventRequest_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(Set_GameEventSubmitEventRequest_Response)] = new BaseSerializer_Manager<Set_GameEventSubmitEventRequest_Response_SerializerWork>().Initialize();
            // GetDateFromServer and its response are two distinct keys; registering only one of
            // them would leave the other type with no manager to look up.
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(GetDateFromServer)] = new BaseSerializer_Manager<GetDateFromServer_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(GetDateFromServer_Response)] = new BaseSerializer_Manager<GetDateFromServer_Response_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(GetPixID)] = new BaseSerializer_Manager<GetPixID_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(GetPixIDResponse)] = new BaseSerializer_Manager<GetPixIDResponse_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(GetSpecialID)] = new BaseSerializer_Manager<GetSpecialID_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(GetSpecialIDResponse)] = new BaseSerializer_Manager<GetSpecialIDResponse_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(Get_GameRegionVersion)] = new BaseSerializer_Manager<Get_GameRegionVersion_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(Get_GameRegionVersionResponse)] = new BaseSerializer_Manager<Get_GameRegionVersionResponse_SerializerWork>().Initialize();
            // The store purchase checks follow the same pattern, one request key and one response
            // key per store.
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(IAP_AmazonCheck)] = new BaseSerializer_Manager<IAP_AmazonCheck_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(IAP_AmazonCheckResponse)] = new BaseSerializer_Manager<IAP_AmazonCheckResponse_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(IAP_GoogleCheck)] = new BaseSerializer_Manager<IAP_GoogleCheck_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(IAP_GoogleCheckResponse)] = new BaseSerializer_Manager<IAP_GoogleCheckResponse_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(IAP_IOSCheck)] = new BaseSerializer_Manager<IAP_IOSCheck_SerializerWork>().Initialize();
            // The V2 iOS request is a separate type with its own worker, so it sits beside
            // IAP_IOSCheck rather than replacing it, and both stay available for lookup.
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(IAP_IOSCheckV2)] = new BaseSerializer_Manager<IAP_IOSCheckV2_SerializerWork>().Initialize();

            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(IAP_IOSCheckResponse)] = new BaseSerializer_Manager<IAP_IOSCheckResponse_SerializerWork>().Initialize();
            // Likewise the V2 iOS response keeps its own key next to IAP_IOSCheckResponse; each
            // version is read and written only by the worker registered for its own type.
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(IAP_IOSCheckResponseV2)] = new BaseSerializer_Manager<IAP_IOSCheckResponseV2_SerializerWork>().Initialize(); //V2

            // Login and LoginResponse follow the request-then-response layout used throughout this
            // method.
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(Login)] = new BaseSerializer_Manager<Login_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(LoginResponse)] = new BaseSerializer_Manager<LoginResponse_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(GetPixBoxInbox)] = new BaseSerializer_Manager<GetPixBoxInbox_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(GetPixBoxInboxResponse)] = new BaseSerializer_Manager<GetPixBoxInboxResponse_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(CheckPixBoxOutbox)] = new BaseSerializer_Manager<CheckPixBoxOutbox_SerializerWork>().Initialize();
            // The CheckPixBoxOutboxResponse and ConfirmPixBoxOutboxResponse workers serialize
            // their PMSG lists through the PixPackage entry, so these response entries depend on
            // the PixPackage one stored further down.
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(CheckPixBoxOutboxResponse)] = new BaseSerializer_Manager<CheckPixBoxOutboxResponse_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(ConfirmPixBoxOutbox)] = new BaseSerializer_Manager<ConfirmPixBoxOutbox_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(ConfirmPixBoxOutboxResponse)] = new BaseSerializer_Manager<ConfirmPixBoxOutboxResponse_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(ConfirmProcessPixBoxRequest)] = new BaseSerializer_Manager<ConfirmProcessPixBoxRequest_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(ConfirmProcessPixBoxRequestResponse)] = new BaseSerializer_Manager<ConfirmProcessPixBoxRequestResponse_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(ProcessPixBoxRequest)] = new BaseSerializer_Manager<ProcessPixBoxRequest_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(ProcessPixBoxRequestResponse)] = new BaseSerializer_Manager<ProcessPixBoxRequestResponse_SerializerWork>().Initialize();
            // PixPackage is the element type of the PMSG lists; several list workers look its
            // entry up when they run, not when they are registered, which is why it can be stored
            // after the responses that use it.
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(PixPackage)] = new BaseSerializer_Manager<PixPackage_SerializerWork>().Initialize();
            // AltPixMSG, MSGIDPair and MSGStatus are registered without a paired response type;
            // each still needs its own key for any worker that looks it up.
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(AltPixMSG)] = new BaseSerializer_Manager<AltPixMSG_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(MSGIDPair)] = new BaseSerializer_Manager<MSGIDPair_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(MSGStatus)] = new BaseSerializer_Manager<MSGStatus_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(SendPixBoxConvoPack)] = new BaseSerializer_Manager<SendPixBoxConvoPack_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(SendPixBoxConvoPackResponse)] = new BaseSerializer_Manager<SendPixBoxConvoPackResponse_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(SendPixBoxPackage)] = new BaseSerializer_Manager<SendPixBoxPackage_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(SendPixBoxPackageResponse)] = new BaseSerializer_Manager<SendPixBoxPackageResponse_SerializerWork>().Initialize();
            // The benchmark types are registered like the rest, so they go through the same
            // manager lookup as the packet types.
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(SerializerBenchmark_CLASS)] = new BaseSerializer_Manager<SerializerBenchmark_CLASS_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(SerializerBenchmarkParent_CLASS)] = new BaseSerializer_Manager<SerializerBenchmarkParent_CLASS_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(SessionFinalizeRequest)] = new BaseSerializer_Manager<SessionFinalizeRequest_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(SessionFinalizeResponse)] = new BaseSerializer_Manager<SessionFinalizeResponse_SerializerWork>().Initialize();
            // Session and SessionResponse are separate keys from the SessionFinalize pair above
            // them.
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(Session)] = new BaseSerializer_Manager<Session_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(SessionResponse)] = new BaseSerializer_Manager<SessionResponse_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(SubAccount)] = new BaseSerializer_Manager<SubAccount_SerializerWork>().Initialize();
            // AddSAC_SerializerWork writes four strings in PID, SID, SName, SType order, and
            // AddSACRes_SerializerWork writes SACRes as an int32 followed by two strings; the
            // matching read methods take the fields back in that same order.
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(AddSAC)] = new BaseSerializer_Manager<AddSAC_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(AddSACRes)] = new BaseSerializer_Manager<AddSACRes_SerializerWork>().Initialize();
            // Sub_Login and its response close the list; a new data type needs another line of
            // this form with its matching worker class.
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(Sub_Login)] = new BaseSerializer_Manager<Sub_Login_SerializerWork>().Initialize();
            InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(Sub_LoginResponse)] = new BaseSerializer_Manager<Sub_LoginResponse_SerializerWork>().Initialize();
        }
    }
}
