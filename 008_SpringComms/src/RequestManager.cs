/*
 * Sends serializable requests to the server and delivers each reply or error to a caller's
 * callback. RequestManager starts one task per SendRequest. Inside that task a new
 * RequestObjectHandler chooses the cipher from the request's type name, serializes and encrypts
 * the request, waits for the reply and deserializes it. Handshake state lives on the shared
 * SpringCommManager: a Session request must finish first, because its reply supplies the values
 * SessionFinalizeRequest encrypts with, and that request sets the user cipher every other request
 * uses. Results go to a RequestProcessed delegate, either directly or through the pump, or to a
 * ClientResponseHandler.
 */
using System;
using System.Security.Cryptography;

using Spring.Comms.Utils;
using Spring.Comms.Errors;

using Spring.DataBinding;
using Spring.DataBinding.Data;
using Spring.Comms.TCP;
using System.Threading.Tasks;


namespace Spring.Comms
{
    class RequestManager
    {
        SpringCommManager SpringCommManager = null;

        /// <summary>
        /// Passed to every RequestObjectHandler this class creates, so each request goes through
        /// this one TCPManager and the keys stored on this SpringCommManager.
        /// </summary>
        TCPManager tcpManager;
        public RequestManager(SpringCommManager inSpringCommManager)
        {
            this.SpringCommManager = inSpringCommManager;
            tcpManager = new TCPManager(this.SpringCommManager);
        }

        public bool StartConnection(string inIP, int inPort)
        {
            return tcpManager.StartConnection(inIP, inPort);
        }

        public void ForceDisconnect()
        {
            tcpManager.ForceDisconnect();
        }

        public void SendRequest<T>(DataPacketClient inReq, ClientResponseHandler<T> inHandler, bool inPump = true)
        {

            // SendRequest returns as soon as the task is started. The request runs on the current
            // task scheduler, normally the thread pool, and its outcome reaches the caller only
            // through the handler or delegate.
            var thread = new System.Threading.Tasks.Task(() =>
            {
                var delObj = new RequestObjectHandler(this.SpringCommManager, tcpManager, inPump);
                delObj.FireRequest<T>(inReq, inHandler);
            });
            thread.Start();
        }

        public void SendRequest<T>(DataPacketClient inReq, RequestProcessed funcToCall, bool inPump = true)
        {
            var thread = new System.Threading.Tasks.Task(() =>
            {
                var delObj = new RequestObjectHandler(this.SpringCommManager, tcpManager, inPump);
                delObj.FireRequest<T>(inReq, funcToCall);
            });
            thread.Start();
        }

        /// <summary>
        /// REQ is the type the request is serialized as and RETURN the type the reply is read as;
        /// both must derive from BaseSerializableData.
        /// </summary>
        public void SendRequest<RETURN, REQ>(BaseSerializableData inReq, ClientResponseHandler<RETURN> inHandler, bool inPump = true)
    where RETURN : BaseSerializableData
    where REQ : BaseSerializableData
        {
            var thread = new System.Threading.Tasks.Task(() =>
            {
                var delObj = new RequestObjectHandler(this.SpringCommManager, tcpManager, inPump);
                delObj.FireRequest<RETURN, REQ>(inReq, inHandler, inPump);
            });
            thread.Start();
        }

        public void SendRequest<RETURN, REQ>(BaseSerializableData inReq, RequestProcessed funcToCall, bool inPump = true)
    where RETURN : BaseSerializableData
    where REQ : BaseSerializableData
        {
            var thread = new System.Threading.Tasks.Task(() =>
            {
                var delObj = new RequestObjectHandler(this.SpringCommManager, tcpManager, inPump);
                delObj.FireRequest<RETURN, REQ>(inReq, funcToCall, inPump);
            });
            thread.Start();
        }
    }


    class RequestObjectHandler
    {
        public static string Server = "tcp://" + SpringCommManager.GetServerHost() + ":" + SpringCommManager.GetServerPort() + "/";
        public static string RequestType = "game";
        public static string Version = "v1";

        SpringCommManager SpringCommManager = null;

        TCPManager TcpManager;


        public RequestObjectHandler(SpringCommManager inSpringCommManager, 
            TCPManager inManager, bool inPump = true)
        {
            this.SpringCommManager = inSpringCommManager;
            TcpManager = inManager;
        }

        public void FireRequest<T>(DataPacketClient inReq, ClientResponseHandler<T> inHandler, bool inPump = true)
        {
        }

        public void FireRequest<T>(DataPacketClient inReq, RequestProcessed funcToCall, bool inPump = true)
        {
        }


        public void FireRequest<RETURN, REQ>(BaseSerializableData inReq, 
    ClientResponseHandler<RETURN> inHandler, bool inPump = true)
    where RETURN : BaseSerializableData
    where REQ : BaseSerializableData
        {
            this.DoFireRequest<RETURN, REQ>(inReq, null, inHandler, inPump);
        }

        public void FireRequest<RETURN, REQ>(BaseSerializableData inReq, 
    RequestProcessed funcToCall, bool inPump = true)
    where RETURN : BaseSerializableData
    where REQ : BaseSerializableData
        {

            this.DoFireRequest<RETURN, REQ>(inReq, funcToCall, null, inPump );
        }


        /// <summary>
        /// Only one of the two callbacks is expected. When both are given, the delegate is used and
        /// the handler is ignored.
        /// </summary>
        private void DoFireRequest<RETURN, REQ>(BaseSerializableData inReq,
            RequestProcessed responseFunctionForCallback = null,
            ClientResponseHandler<RETURN> inResponseHandlerForCallback = null, bool inPump = true)
            where RETURN : BaseSerializableData
            where REQ : BaseSerializableData
        {
            //Lets encode the incoming request
            byte[] encodedByteData = null;
            byte[] decodedByteData = null;

            byte[] returnDataByte = null;

            RijndaelManaged theRijn = null;

            try
            {
                // Lets check for the special case where we need a Session
                byte[] usedRijinKey;

                // The runtime class name decides the session handling below and is also sent with
                // the request. Renaming SessionFinalizeRequest or Session, or sending a subclass
                // of them, therefore changes how the request is encrypted.
                string typeString = inReq.GetType().Name;

                if (typeString == "SessionFinalizeRequest")
                {
                    var sessionRequest = inReq as SessionFinalizeRequest;

                    // The plain CSPK must be read here, before it is replaced below by its
                    // encrypted form; it becomes the session hash key.
                    this.SpringCommManager.CommunicationHashKey = sessionRequest.CSPK;

                    // UserRijinHashKey is passed by ref so the call can write the key that goes
                    // with the new user cipher.
                    this.SpringCommManager.UserRijin = StringCipher.GetRijndaelManaged(
                        this.SpringCommManager.CommunicationHashKey, ref this.SpringCommManager.UserRijinHashKey);

                    // The push process manager gets the same cipher object and key, so pushed data
                    // is handled with the session cipher too.
                    this.SpringCommManager.PushProcessManager.HashRignKey
                        = this.SpringCommManager.UserRijinHashKey;
                    this.SpringCommManager.PushProcessManager.HashRijn = this.SpringCommManager.UserRijin;
                    

                    // USessMod and USessPubKey come from the earlier Session reply, so this only
                    // works after a Session request has completed.
                    sessionRequest.CSPK = AssymHelper.EncryptHashKeyWithAssymWithString(SpringCommManager.USessMod, SpringCommManager.USessPubKey, sessionRequest.CSPK);

                    // During the handshake the general hash key is in force; after a successful
                    // reply, HandlePostInternalCatches switches it to the session key.
                    this.SpringCommManager.UserCommunicationHashKey = this.SpringCommManager.GeneralUserHashKey;

                    // The finalize request itself still goes out under the general cipher.
                    theRijn = this.SpringCommManager.GeneralRijin;
                    usedRijinKey = this.SpringCommManager.GeneralRijinHashKey;
                }
                else if (typeString == "Session")
                {
                    var sessionRequest = inReq as Session;
                    this.SpringCommManager.UserCommunicationHashKey = this.SpringCommManager.GeneralUserHashKey;
                    // SCOMMKEY is kept as UserCommunicationKey, which is sent along with every
                    // later request.
                    this.SpringCommManager.UserCommunicationKey = sessionRequest.SCOMMKEY;


                    theRijn = this.SpringCommManager.GeneralRijin;
                    usedRijinKey = this.SpringCommManager.GeneralRijinHashKey;

                }
                else
                {
                    // Every other request uses the user cipher created by SessionFinalizeRequest.
                    theRijn = this.SpringCommManager.UserRijin;
                    usedRijinKey = this.SpringCommManager.UserRijinHashKey;
                }


                // Serializes the request as REQ into encodedByteData. The serializer unit comes
                // from a pool and is handed back once DoSerialize returns it.
                SpringDataSerializer.RecycleSerialzerUnit(SpringDataSerializer.GetSerialzerUnit().
                    DoSerialize<REQ>(ref encodedByteData, inReq));

                // Encrypts with the cipher chosen above; its key is passed along by ref.
                encodedByteData =
                    StringCipher.Encrypt(encodedByteData, theRijn, ref usedRijinKey);
                string _requestString = Server + RequestType;

                TCPRequest tcpRequest = TcpManager.GetRequest();

                bool failed = false;
              
                
                // Blocks this worker thread until a reply or failure. The reply comes back already
                // decrypted, so it is deserialized directly.
                returnDataByte = tcpRequest.SendRequestSync(Version, typeString, encodedByteData , this.SpringCommManager.UserCommunicationKey, out failed);
                // decodedByteData starts as the same array as returnDataByte. The by-ref calls
                // below can reassign only this variable, so returnDataByte keeps pointing at the
                // array the reply arrived in, which the error path needs.
                decodedByteData = returnDataByte;


                // IF FAILED THROW AN EXCEPTION
                if (failed)
                    throw new Exception("RequestManager - SendRequestSync failed");

                SpringDataSerializer.RecycleSerialzerUnit(SpringDataSerializer.
                    GetSerialzerUnit().DoDeserialize<RETURN>(ref decodedByteData, out RETURN objReturn, out bool deserializeSuccess));

                // Either way, failure goes to the general catch, which retries the same bytes as
                // an ErrorDataPacket.
                if(!deserializeSuccess)
                {
                    if(objReturn == null)
                        throw new Exception("Requestmanager - deserialize failed, objReturn is also null");
                    else
                        throw new Exception("RequestManager - deserialize failed, type: "+ objReturn.GetType());
                }


                // Runs before any callback, so session keys are already updated when the caller
                // sees the response.
                HandlePostInternalCatches(typeString, decodedByteData);


                // With pumping, the delegate is queued on the pump manager to run later; without
                // it, the delegate runs on this worker thread. A ClientResponseHandler is always
                // called on this worker thread, whatever inPump says.
                if (responseFunctionForCallback != null)
                {
                    if (!inPump)
                    {
                        responseFunctionForCallback.Invoke(objReturn);
                    }
                    else
                    {
                        this.SpringCommManager.PumpMGR().AddEventToCall(
                            responseFunctionForCallback, objReturn);
                    }
                }
                else if (inResponseHandlerForCallback != null)
                {
                    inResponseHandlerForCallback.HandleResponse(objReturn);
                }
            }

            catch (ErrorDataPacketException edpe)
            {

                // If the catch is an error data packet, this would be where we handle pass it to the delegate.

                if (responseFunctionForCallback != null)
                {
                    // An ErrorDataPacketException already carries its packet in EDP, so it is
                    // passed on as is, without the fallbacks of the general catch.
                    if (!inPump)
                    {
                        responseFunctionForCallback.Invoke(edpe.EDP);
                    }
                    else
                    {
                        this.SpringCommManager.PumpMGR().AddEventToCall(
                                 responseFunctionForCallback, edpe.EDP);
                    }
                }
                else if (inResponseHandlerForCallback != null)
                {

                    inResponseHandlerForCallback.HandleFailedResponse(edpe.EDP);
                }
            }
            catch (Exception e)
            {

                // The try above also wraps the callbacks, so an exception thrown inside a success
                // callback called directly is caught here too.
                ErrorDataPacket edp = null;
                Console.WriteLine("FIRE REQUEST HAS FAILED::" + e.Message);

                // Reply bytes exist when, for example, the send reported failure or
                // deserialization failed, so they are read as the server's error packet. If that
                // read also fails, edp stays null.
                if (returnDataByte != null)
                {
                    try
                    {
                        SpringDataSerializer.RecycleSerialzerUnit(SpringDataSerializer.
                            GetSerialzerUnit().DoDeserialize<ErrorDataPacket>(ref returnDataByte,
                                out edp, out bool deserializeSuccess));

                        if(!deserializeSuccess)
                        {
                            Console.WriteLine("[DOFIREREQUEST] Unable to deserialize the error data packet");
                            edp = null;
                        }
                    }
                    catch
                    {
                        edp = null;
                    }
                }
                else
                {
                    try
                    {
                        // With no reply at all, a packet is built locally with the head
                        // INTERNAL_REQUEST_FAILED, the exception message as its body and payload
                        // 0.
                        edp = new ErrorDataPacket();
                        edp.MsgHeadStacks.Add("INTERNAL_REQUEST_FAILED");
                        edp.MsgBodyStacks.Add(e.Message);
                        edp.ErrorPayload = 0;
                    }
                    catch
                    {
                        edp = null;
                    }
                }
                // Guarantees the callback below always receives a packet, never null.
                if (edp == null)
                {
                    edp = new ErrorDataPacket();
                    edp.MsgHeadStacks.Add("INTERNAL_REQUEST_FAILED - ERROR DATA PACKET WAS ALSO NULL");
                    edp.MsgBodyStacks.Add(e.Message);
                    edp.ErrorPayload = 0;

                    Console.WriteLine("[DOFIREREQUEST] INTERNAL_REQUEST_FAILED - ERROR DATA PACKET WAS ALSO NULL");

                }
               
                if (responseFunctionForCallback != null)
                {
                    if (!inPump)
                    {
                        responseFunctionForCallback.Invoke(edp);

                    }
                    else
                    {
                        this.SpringCommManager.PumpMGR().AddEventToCall(
                            responseFunctionForCallback, edp);
                    }
                }
                else if (inResponseHandlerForCallback != null)
                {

                    inResponseHandlerForCallback.HandleFailedResponse(edp);
                }
            }
        }


        public void HandlePreInternalCatches(string typeString)
        {
            if (typeString == "Login")
            {
                SpringCommManager.UserCommunicationHashKey = SpringCommManager.CommunicationHashKey;
            }
        }

        public void HandlePostInternalCatches(string typeString, byte[] decodedByte)
        {

            // After a Session reply, the same bytes are read again as SessionResponse so SMO and
            // SEX can be stored for the later SessionFinalizeRequest.
            if (typeString == "Session")
            {
                SpringDataSerializer.RecycleSerialzerUnit(SpringDataSerializer.GetSerialzerUnit().
                    DoDeserialize<SessionResponse>(ref decodedByte, out SessionResponse sessionReq));


                SpringCommManager.USessMod = sessionReq.SMO;
                SpringCommManager.USessPubKey = sessionReq.SEX;
            }
            else if(typeString == "SessionFinalizeRequest")
            {
                // Switches from the general hash key used during the handshake to the session key
                // taken from CSPK.
                SpringCommManager.UserCommunicationHashKey = SpringCommManager.CommunicationHashKey;
            }

        }
    }

    /// <summary>
    /// Both methods do nothing by default. Subclasses override them, and they are called on the
    /// request's worker thread.
    /// </summary>
    public class ClientResponseHandler<T>
    {
        public virtual void HandleResponse(T inResponse) { }
        public virtual void HandleFailedResponse(ErrorDataPacket inFailedResponse) { }
    }

    public class ClientRequestHandler_Simplified<RETURN, REQ>
        where RETURN : BaseSerializableData
        where REQ : BaseSerializableData
    {
        /// <summary>
        /// Set by each CallToDelegate call whose cast succeeds, so it holds the most recent reply
        /// of type RETURN or null.
        /// </summary>
        protected RETURN DataResponse;
        public void DoRequest(BaseSerializableData inRequest)
        {
            // CallToDelegate is passed as the RequestProcessed delegate. A false result is
            // answered at once with an ErrorDataPacket headed CommsError.NO_CONNECTION.
            bool success = SpringCommManager.Singleton.DoRequest<RETURN, REQ>
                (inRequest, CallToDelegate);

            if (!success)
            {
                ErrorDataPacket edp;
                CallToDelegate(edp = new ErrorDataPacket()
                {
                    MsgHeadStacks = new System.Collections.Generic.List<string>()
                    {
                        CommsError.NO_CONNECTION
                    }
                });
            }
        }

        private void CallToDelegate(object inResponse)
        {
            try
            {
                // A reply that is not a RETURN makes the cast throw and goes to
                // HandleFailedResponse. A null reply casts to null and is caught by the check
                // below.
                DataResponse = (RETURN)inResponse;
            }
            catch
            {
                ErrorDataPacket errorDataPacket = inResponse as ErrorDataPacket;
                if (errorDataPacket != null)
                {
                    Console.WriteLine(errorDataPacket.MsgHeadStacks[0]);
                }
                // HandleFailedResponse can receive null when the reply is neither a RETURN nor an
                // ErrorDataPacket.
                HandleFailedResponse(errorDataPacket);
                return;
            }

            if (DataResponse == null)
            {
                ErrorDataPacket errorDataPacket = inResponse as ErrorDataPacket;
                if (errorDataPacket != null)
                {
                    Console.WriteLine(errorDataPacket.MsgHeadStacks[0]);
                }
                HandleFailedResponse(errorDataPacket);
                return;
            }

            HandleResponse(this.DataResponse);
        }

        public virtual void HandleResponse(RETURN inreturn) { }
        public virtual void HandleFailedResponse(ErrorDataPacket edp) { }
    }
}
