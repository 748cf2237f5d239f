/*
 * Registers a serializer manager for every request, response and entry data type used by the
 * social calls, keyed by the data type, and provides a console entry point that prepares the
 * serializer and then inspects this assembly. Entry.InitializeDataAndWorkers fills
 * InternalSpringDataSerializer.AllBaseSerializerManagers. For each data type it builds a
 * BaseSerializer_Manager around that type's worker class and stores the result of Initialize.
 * Program.Main calls InternalSpringDataSerializer.InitializeManagers and then passes the assembly
 * that contains Entry to BindLib.DumpSerializableClass. The table lives on a static member, so its
 * entries stay reachable for the whole process once they are set.
 */
using System.Reflection;
using Spring.DataBinding;
using Spring.DataBinding.Data;
using Spring.DataBinding.Workers;


namespace Spring.Data.Social;


// This is an example of how one would setup their InternalSpringDataSerializer.AllBaseSerializerManagers[x] = new BaseSerializer_Manager with initialized workers

public class Entry
{
    /// <summary>
    /// Builds one manager per data type and stores it under typeof of that type. The key and the
    /// worker's generic argument must name the same class. Each worker derives from
    /// BaseSerializerWorker&lt;T&gt;, with T being the type it reads and writes. For example,
    /// typeof(GetAccountResponse) is paired with GetAccountResponse_SerializerWork, whose reader
    /// returns a GetAccountResponse. Adding a message type takes a new worker class plus a new line
    /// here, and a type left out gets no manager from this method. The method only writes entries
    /// and returns nothing.
    /// </summary>
    public static void InitializeDataAndWorkers()
    {
        // The value stored is whatever Initialize returns, so each entry passes through Initialize
        // before it reaches the table. A bare constructor call would skip that step.
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(PushToInbox)] =  new BaseSerializer_Manager<PushToInbox_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(PushToInboxResponse)] =  new BaseSerializer_Manager<PushToInboxResponse_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(GetName)] =  new BaseSerializer_Manager<GetName_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(GetNameResponse)] =  new BaseSerializer_Manager<GetNameResponse_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(UpdateName)] =  new BaseSerializer_Manager<UpdateName_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(UpdateNameResponse)] =  new BaseSerializer_Manager<UpdateNameResponse_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(GetOwnFriendCode)] =  new BaseSerializer_Manager<GetOwnFriendCode_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(GetOwnFriendCodeResponse)] =  new BaseSerializer_Manager<GetOwnFriendCodeResponse_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(GetFriends)] =  new BaseSerializer_Manager<GetFriends_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(GetFriendsResponse)] =  new BaseSerializer_Manager<GetFriendsResponse_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(AddOrUpdateLeaderboard)] =  new BaseSerializer_Manager<AddOrUpdateLeaderboard_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(AddOrUpdateLeaderboardResponse)] =  new BaseSerializer_Manager<AddOrUpdateLeaderboardResponse_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(GetLeaderboard)] =  new BaseSerializer_Manager<GetLeaderboard_SerializerWork>().Initialize();
        // BaseBoardEntry has no Response counterpart in this list. It is registered on its own,
        // with a worker that writes id, score, rank, name and cs.
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(BaseBoardEntry)] =  new BaseSerializer_Manager<BaseBoardEntry_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(GetLeaderboardResponse)] =  new BaseSerializer_Manager<GetLeaderboardResponse_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(ChangePartyName)] =  new BaseSerializer_Manager<ChangePartyName_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(ChangePartyNameResponse)] =  new BaseSerializer_Manager<ChangePartyNameResponse_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(DeleteFromServer)] =  new BaseSerializer_Manager<DeleteFromServer_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(DeleteFromServerResponse)] =  new BaseSerializer_Manager<DeleteFromServerResponse_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(GetPixIDFromSubAccount)] =  new BaseSerializer_Manager<GetPixIDFromSubAccount_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(GetPixIDFromSubAccountResponse)] =  new BaseSerializer_Manager<GetPixIDFromSubAccountResponse_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(GetAccount)] =  new BaseSerializer_Manager<GetAccount_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(GetAccountResponse)] =  new BaseSerializer_Manager<GetAccountResponse_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(GhostAccount)] =  new BaseSerializer_Manager<GhostAccount_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(GhostAccountResponse)] =  new BaseSerializer_Manager<GhostAccountResponse_SerializerWork>().Initialize();
        // GetFriendFromCode and FriendFromCodeResponse do not share a name prefix. Each key still
        // uses its exact class name and the worker named after that class, not after the request.
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(GetFriendFromCode)] =  new BaseSerializer_Manager<GetFriendFromCode_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(FriendFromCodeResponse)] =  new BaseSerializer_Manager<FriendFromCodeResponse_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(CreateParty)] =  new BaseSerializer_Manager<CreateParty_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(CreatePartyResponse)] =  new BaseSerializer_Manager<CreatePartyResponse_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(ExitParty)] =  new BaseSerializer_Manager<ExitParty_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(ExitPartyResponse)] =  new BaseSerializer_Manager<ExitPartyResponse_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(FindPartyById)] =  new BaseSerializer_Manager<FindPartyById_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(FindPartyByIdResponse)] =  new BaseSerializer_Manager<FindPartyByIdResponse_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(GetListOfParties)] =  new BaseSerializer_Manager<GetListOfParties_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(GetListOfPartiesResponse)] =  new BaseSerializer_Manager<GetListOfPartiesResponse_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(GetParty)] =  new BaseSerializer_Manager<GetParty_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(GetPartyResponse)] =  new BaseSerializer_Manager<GetPartyResponse_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(JoinParty)] =  new BaseSerializer_Manager<JoinParty_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(JoinPartyResponse)] =  new BaseSerializer_Manager<JoinPartyResponse_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(KickUserFromParty)] =  new BaseSerializer_Manager<KickUserFromParty_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(KickUserFromPartyResponse)] =  new BaseSerializer_Manager<KickUserFromPartyResponse_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(UpdateUserRole)] =  new BaseSerializer_Manager<UpdateUserRole_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(UpdateUserRoleResponse)] =  new BaseSerializer_Manager<UpdateUserRoleResponse_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(GetInbox)] =  new BaseSerializer_Manager<GetInbox_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(GetInboxResponse)] =  new BaseSerializer_Manager<GetInboxResponse_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(GetCloudSaveFromServer)] =  new BaseSerializer_Manager<GetCloudSaveFromServer_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(GetCloudSaveFromServerResponse)] =  new BaseSerializer_Manager<GetCloudSaveFromServerResponse_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(CloudSaveOnServer)] =  new BaseSerializer_Manager<CloudSaveOnServer_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(CloudSaveOnServerResponse)] =  new BaseSerializer_Manager<CloudSaveOnServerResponse_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(GetSocialDataFromFacebookID)] =  new BaseSerializer_Manager<GetSocialDataFromFacebookID_SerializerWork>().Initialize();
        InternalSpringDataSerializer.AllBaseSerializerManagers[typeof(GetSocialDataFromFacebookIDResponse)] =  new BaseSerializer_Manager<GetSocialDataFromFacebookIDResponse_SerializerWork>().Initialize();
    }
}

/// <summary>
/// Console host that prepares the serializer and then hands this program's assembly to the dump
/// routine. It keeps no state of its own.
/// </summary>
internal class Program
{
    /// <summary>
    /// The args parameter is ignored. The two calls run in this order, so the manager setup in
    /// InternalSpringDataSerializer finishes before BindLib.DumpSerializableClass starts.
    /// </summary>
    private static void Main(string[] args)
    {
        // Main does not call Entry.InitializeDataAndWorkers directly.
        InternalSpringDataSerializer.InitializeManagers();
        // Assembly.GetAssembly(typeof(Entry)) returns the assembly that declares Entry, which also
        // declares Program. The dump therefore receives this program's own assembly rather than
        // one chosen by name or path.
        BindLib.DumpSerializableClass(Assembly.GetAssembly(typeof(Entry)));
    }
}
