/*
 * Wraps three game-event server calls, each built and sent from a constructor through the shared
 * comm manager singleton, and reports every outcome to a caller-supplied callback as a
 * ServerRequestErrorType. DoGetEventsRequest works in two rounds: one request lists the event ids
 * added since a version, then DoGetGameEventMetaDesc fetches each id's meta, and a counter shared
 * by those replies decides when the combined response goes out. DoSendScoreRequests submits one
 * score. DoGetScoreRequests turns a ScoreRequest into a leaderboard query and maps the rows it
 * gets back to ScoreEntry objects. When DoRequest returns false, each constructor reports
 * NoInternet at once instead of waiting for a reply.
 */
using BrasaVel.Server;
using System;

namespace BrasaVel.ServerQuery.Events
{
    class DoGetEventsRequest
    {
        /// <summary>
        /// Receives one event parsed from its meta, or null when that meta could not be fetched or
        /// parsed.
        /// </summary>
        public delegate void DEL_GetOneByOneEvent(Spring.Comms.Core.GameEvents.EventBase response);


        /// <summary>
        /// Asks for the ids of the events added since LastGotVersionNumber, then the meta of each,
        /// and answers outdelegate once every meta is back. A failure answers an empty response that
        /// keeps the version asked for.
        /// </summary>
        public DoGetEventsRequest(GetEventsManager.Del_DidGetEventsResponse outdelegate, int LastGotVersionNumber)
        {
            // Every callback below captures this one response object, so all metas are added to
            // the same instance before it is passed on.
            GetEventsResponse eventsresponse = new GetEventsResponse();
            eventsresponse.ThisEventGetVersion = LastGotVersionNumber;

            Spring.DataBinding.Data.Get_GameEventGetAllEventsIDsFromVersion requestdata = new Spring.DataBinding.Data.Get_GameEventGetAllEventsIDsFromVersion();
            requestdata.PVER = LastGotVersionNumber;

            bool newRequest = Spring.Comms.SpringCommManager.Singleton.DoRequest
                <Spring.DataBinding.Data.GameEvents_GetGameEventIDsFromCurrentVersion_Response, Spring.DataBinding.Data.Get_GameEventGetAllEventsIDsFromVersion>
                (requestdata, delegate (object inResponse)
                {
                    Spring.DataBinding.Data.GameEvents_GetGameEventIDsFromCurrentVersion_Response response = inResponse as Spring.DataBinding.Data.GameEvents_GetGameEventIDsFromCurrentVersion_Response;
                    // The as-cast turns a reply of the wrong type into null, so such a reply is
                    // reported the same way as a missing id list.
                    if (response == null || response.IDS == null)
                    {
                        outdelegate(eventsresponse, ServerRequestErrorType.NoInternet);
                        return;
                    }

                    // Counts the meta replies still owed. Each meta callback decrements it, and
                    // the one that brings it to zero sends the response: with three ids, the third
                    // reply to arrive fires outdelegate, whatever order the replies come in.
                    int MetasToCome = response.IDS.Length;
                    // The version moves to the server's latest before any meta is fetched, so the
                    // response carries it even if some metas come back null.
                    eventsresponse.ThisEventGetVersion = response.LATESTVER;
                    // With no ids the loop below does not run and no meta callback can fire, so
                    // the response has to be sent here.
                    if (MetasToCome == 0)
                    {
                        outdelegate(eventsresponse, ServerRequestErrorType.NoError_EverythingIsGreat);
                    }
                    for (int i = 0; i < response.IDS.Length; i++)
                    {
                        DoGetGameEventMetaDesc(response.IDS[i], delegate (Spring.Comms.Core.GameEvents.EventBase eventbase)
                        {
                            // A null event still counts down below, so a failed meta drops only
                            // that event and does not hold back the response. NewEventsReturned
                            // fills in the order the meta callbacks run.
                            if (eventbase != null)
                            {
                                eventsresponse.NewEventsReturned.Add(eventbase);
                            }
                            if (--MetasToCome == 0)
                            {
                                outdelegate(eventsresponse, ServerRequestErrorType.NoError_EverythingIsGreat);
                            }
                        });
                    }
                }
            , true);

            // The comm manager did not take the request, so the caller is answered with NoInternet
            // and the version it passed in.
            if (!newRequest)
            {
                outdelegate(eventsresponse, ServerRequestErrorType.NoInternet);
            }
        }

        /// <summary>
        /// Fetches one event's meta by id. Each path through the reply handler calls inCallback
        /// once, with the parsed event or with null.
        /// </summary>
        public void DoGetGameEventMetaDesc(string inEventID, DEL_GetOneByOneEvent inCallback)
        {
            Spring.Comms.Response.Get_GameEventGetEventMetaFromEventID_Handler request = new Spring.Comms.Response.Get_GameEventGetEventMetaFromEventID_Handler();

            Spring.DataBinding.Data.Get_GameEventGetEventMetaFromEventID requestdata = new Spring.DataBinding.Data.Get_GameEventGetEventMetaFromEventID();
            requestdata.ID = inEventID;

            Spring.Comms.SpringCommManager.Singleton.DoRequest
                <Spring.DataBinding.Data.Get_GameEventGetEventMetaFromEventID_Response, Spring.DataBinding.Data.Get_GameEventGetEventMetaFromEventID>
                (requestdata, delegate (object inResponse)
                {
                    // An error packet is reported to the callback as no event.
                    if (inResponse is Spring.DataBinding.Data.ErrorDataPacket)
                    {
                        System.Console.WriteLine("Get_gameeventmeta FAILED ERROR DATA PACKET");
                        inCallback(null);
                        return;
                    }

                   // Any other reply that is not an error packet is cast directly to the meta
                   // response type.
                   Spring.DataBinding.Data.Get_GameEventGetEventMetaFromEventID_Response response =
               (Spring.DataBinding.Data.Get_GameEventGetEventMetaFromEventID_Response)inResponse;

                    if (response == null)
                    {
                        System.Console.WriteLine("GameEvents_GetGameEventMeta FAILED");

                        inCallback(null);
                        return;
                    }

                    Spring.Comms.Core.GameEvents.EventBase eventbase = null;
                    if (response.SEME != null)
                    {
                        // A text of 30 characters or fewer is dropped, and the callback is then
                        // given null for this request.
                        if (response.SEME.Length > 30)
                        {
                        // GetEventBaseFromStringArr builds the event from SEME, and its result is
                        // passed to the callback as is.
                        eventbase = Spring.Comms.Core.GameEvents.EventBase.GetEventBaseFromStringArr(response.SEME);
                        inCallback(eventbase);
                        }
                        else
                        {
                            inCallback(null);
                        }
                    }
                    else
                    {
                                            inCallback(null);

                    System.Console.WriteLine("THIS IS NULL!!!!!!!!!!!!!!!!:: NO EVENT META FOR THIS");
                    }
                    // Logs the raw reply after the callback has run, on every path that did not
                    // return early.
                    System.Console.WriteLine("GameEvents_GetGameEventMeta::" + inResponse);

                }
            , true);
        }
    }

    class DoSendScoreRequests
    {
        /// <summary>
        /// Copies the five fields of scorerequests into a submit request. inCallback gets
        /// NoInternet for an error packet, a null reply or a request that was not started, and
        /// NoError_EverythingIsGreat otherwise.
        /// </summary>
        public DoSendScoreRequests(SubmitScoreRequest scorerequests, Del_SentScoreReply inCallback)
        {
            Spring.Comms.Response.Set_GameEventSubmitEventRequest_Handler request = new Spring.Comms.Response.Set_GameEventSubmitEventRequest_Handler();

            Spring.DataBinding.Data.Set_GameEventSubmitEventRequest requestdata = new Spring.DataBinding.Data.Set_GameEventSubmitEventRequest();
            requestdata.EID = scorerequests.EventUID;
            requestdata.ID = scorerequests.PIXID;
            requestdata.SCORE = scorerequests.Score;
            requestdata.CID = scorerequests.ClanID;
            requestdata.UNAME = scorerequests.UserName;

            bool newRequest = Spring.Comms.SpringCommManager.Singleton.DoRequest
                <Spring.DataBinding.Data.Set_GameEventSubmitEventRequest_Response, Spring.DataBinding.Data.Set_GameEventSubmitEventRequest>
                (requestdata, delegate (object inResponse)
                {
                    if (inResponse is Spring.DataBinding.Data.ErrorDataPacket)
                    {
                        inCallback(ServerRequestErrorType.NoInternet);
                        return;
                    }

                    Spring.DataBinding.Data.Set_GameEventSubmitEventRequest_Response response =
                        (Spring.DataBinding.Data.Set_GameEventSubmitEventRequest_Response)inResponse;

                    if (response == null)
                    {
                        System.Console.WriteLine("Set_GameEventSubmitEventRequest FAILED");
                        inCallback(ServerRequestErrorType.NoInternet);
                        return;
                    }

                    // Both branches report NoError_EverythingIsGreat; the Updated flag only
                    // chooses which return is taken.
                    if (response.Updated == false)
                    {
                        //Score WAs NOT UPDATED!
                        inCallback(ServerRequestErrorType.NoError_EverythingIsGreat);
                        return;
                    }

                    inCallback(ServerRequestErrorType.NoError_EverythingIsGreat);

                }
            , true);

            if (!newRequest)
            {
                inCallback(ServerRequestErrorType.NoInternet);
            }
        }
    }


    class DoGetScoreRequests
    {
        /// <summary>
        /// Builds a leaderboard query from scorerequests. inCallback gets the rows as ScoreEntry
        /// objects, or null with NoInternet on failure or when the board is empty.
        /// </summary>
        public DoGetScoreRequests(ScoreRequest scorerequests, DelGetScoreResult inCallback)
        {
            Spring.Comms.Response.Get_GameEventLeaderBoard_Handler request = new Spring.Comms.Response.Get_GameEventLeaderBoard_Handler();

            Spring.DataBinding.Data.Get_GameEventLeaderBoard requestdata = new Spring.DataBinding.Data.Get_GameEventLeaderBoard();
            requestdata.EventID = scorerequests.LeaderBoardUID;
            // ISCLAN is set only when querying by clan, and the reply handler reads it again to
            // choose how ids are stripped.
            if (scorerequests.IsGettingByPixID == false)
            {
                requestdata.ISCLAN = true;
            }
            // The number of ids picks the field: several ids go into IDSTOGET, exactly one goes
            // into ID, and none leaves ID null for the check further down.
            if (scorerequests.PixID_OrClan.Count > 1)
            {
                requestdata.IDSTOGET = scorerequests.PixID_OrClan.ToArray();
            }
            else if (scorerequests.PixID_OrClan.Count == 0)
            {
                requestdata.ID = null;
            }
            else
            {
                requestdata.ID = scorerequests.PixID_OrClan[0];
            }

            // START takes GetBelow, so the Max term is always zero and NOENT reduces to GetAbove
            // minus one: GetBelow 5 and GetAbove 10 send START 5 and NOENT 9.
            requestdata.START = scorerequests.GetBelow;
            requestdata.NOENT = Math.Max(requestdata.START - scorerequests.GetBelow, 0) + scorerequests.GetAbove - 1;

            requestdata.LTYPE = 0;

            // A forced rank counts from one and START from zero, so ForceGetThisRank 10 gives
            // START 9; LTYPE then becomes 2 in place of the default 0.
            if (scorerequests.ForceGetThisRank >= 1)
            {
                requestdata.START = scorerequests.ForceGetThisRank - 1;
                requestdata.LTYPE = 2;
            }

            // A null ID goes out as an empty string with LTYPE 2, and a missing IDSTOGET as an
            // empty array, so neither field is sent null.
            if (requestdata.ID == null)
            {
                requestdata.LTYPE = 2;
                requestdata.ID = "";
            }
            if (requestdata.IDSTOGET == null)
            {
                requestdata.IDSTOGET = new string[0];
            }


            bool newRequest = Spring.Comms.SpringCommManager.Singleton.DoRequest
                <Spring.DataBinding.Data.Get_GameEventLeaderBoard_Response, Spring.DataBinding.Data.Get_GameEventLeaderBoard>
                (requestdata, delegate (object inResponse)
                {
                    if (inResponse is Spring.DataBinding.Data.ErrorDataPacket)
                    {
                        inCallback(null, ServerRequestErrorType.NoInternet);

                        return;
                    }

                    Spring.DataBinding.Data.Get_GameEventLeaderBoard_Response response =
                       (Spring.DataBinding.Data.Get_GameEventLeaderBoard_Response)inResponse;

                    if (response == null)
                    {
                        System.Console.WriteLine("Set_GameEventSubmitEventRequest FAILED");
                        inCallback(null, ServerRequestErrorType.NoInternet);
                        return;
                    }

                    // A reply without an entry array is reported the same way as a failed request.
                    if (response.LBES == null)
                    {
                        System.Console.WriteLine("Set_GameEventSubmitEventRequest FAILED");
                        inCallback(null, ServerRequestErrorType.NoInternet);
                        return;
                    }

                    // An empty board is reported as null with NoInternet, the same as a failure.
                    if (response.LBES.Length > 0)
                    {
                        System.Collections.Generic.List<ScoreEntry> Entries = new System.Collections.Generic.List<ScoreEntry>();

                        foreach (var v in response.LBES)
                        {
                            // The server's ids carry a prefix that is removed so they match the
                            // game's own ids; a clan's is a party prefix.
                            string idstring = requestdata.ISCLAN ? Spring.Comms.PartyTypes.StripPrepend(v.ID) : Spring.Comms.SocialTypes.StripPrepend(v.ID);
                            Entries.Add(new ScoreEntry()
                            {
                                PIX_ID = idstring,
                                Rank = v.Rank,
                                Score = v.Score,
                                UserName = v.Name
                            });

                        }

                        inCallback(Entries, ServerRequestErrorType.NoError_EverythingIsGreat);
                    }
                    else
                    {
                        inCallback(null, ServerRequestErrorType.NoInternet);
                    }


                }
            , true);

            if (!newRequest)
            {
                inCallback(null, ServerRequestErrorType.NoInternet);

            }
        }
    }
}
