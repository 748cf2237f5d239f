/*
 * Keeps a queue of messages waiting to go to other players. Adding a message skips it if an equal
 * one is already queued. Each update call hands only the head of the queue to ServerQueryManager,
 * and only when PixBox is in use, the connection is up and no server request is running.
 * RemoveThisMessage takes entries off by PPID and marks the user for saving. The queue is saved
 * and loaded in a named-key format and in a BinaryWriter format, each as a count followed by the
 * messages. Data from version 12 or older is read but then discarded.
 */
using System.Collections.Generic;
using System.IO;

using Spring.Comms;

using BrasaVel;
using BrasaVel.ServerQuery;
using BrasaVel.PixBox.Messages;

namespace BrasaVel.User.PixBox
{
    public class PendingMessagesToSend
    {
        List<SendableMessage> sendablemessages;

        public PendingMessagesToSend()
        {
            sendablemessages = new List<SendableMessage>();
        }

        public void AddSendableMessage(SendableMessageFromClient sendablemessage)
        {
            SendableMessage Message = new SendableMessage(sendablemessage);

            bool MessageAlreadyExists = false;
            for (int i = 0; i < sendablemessages.Count; ++i)
            {
                // A message counts as a duplicate only when the recipient and the PLOH, PLO and PT
                // fields all match. PPID is not compared, so two messages that differ only in PPID
                // are both queued.
                if (sendablemessages[i].SendToThisUser == Message.SendToThisUser && sendablemessages[i].pxmessageToSend.PLOH == Message.pxmessageToSend.PLOH &&
                    sendablemessages[i].pxmessageToSend.PLO == Message.pxmessageToSend.PLO && sendablemessages[i].pxmessageToSend.PT == Message.pxmessageToSend.PT)
                    MessageAlreadyExists = true;
            }

            // When a duplicate is found, the new SendableMessage is simply dropped and nothing
            // tells the caller.
            if (MessageAlreadyExists == false)
            { 
                sendablemessages.Add(Message);
            }
            
        }

        public int GetTotalMessagesWaitingToSend()
        {
            return sendablemessages.Count;
        }

        public void UpdatePendingMessagesToSend()
        {
            // All three conditions must hold before anything is sent. With the extra Count check,
            // an empty queue or a busy server request leaves the queue untouched.
            if (SocialManagerMain.UsingPixBox == true && SpringCommManager.Singleton.ConnectedToServer && ServerQueryManager.IsRunningServerRequest == false)
                if (sendablemessages.Count > 0)
                {
                    // Only index 0 is sent per call, and the entry is not removed here. It stays
                    // at the head until RemoveThisMessage drops it.
                    ServerQueryManager.TryToSendMessageToOtherPlayer(sendablemessages[0]);
                }
        }

        public void RemoveThisMessage(SendableMessage messagetosend, UserData user)
        {
            int Counter = 0;

            // Walks backwards so RemoveAt does not shift the entries still to be visited. Every
            // entry sharing the PPID is removed, not only the first.
            for (int i = sendablemessages.Count-1; i > -1; --i)
            {
                if (sendablemessages[i].pxmessageToSend.PPID == messagetosend.pxmessageToSend.PPID)
                {
                    Counter++;
                    sendablemessages.RemoveAt(i);

                    // The save flag is raised only when at least one entry matched. A call that
                    // finds nothing leaves it as it was.
                    user.ThisUserWantsToSave = true;
                }
            }

        }

        public void SavePendingMessagesToSend(GalvoVio.Writer writer)
        {
            // The count is written first so the loader knows how many SendableMessage records
            // follow under key "p".
            writer.WriteInt("p", sendablemessages.Count);

            for (int i = 0; i < sendablemessages.Count; ++i)
            {
                sendablemessages[i].SaveSendableMessage(writer);
            }
        }

        public void SavePendingMessagesToSend( BinaryWriter binarywriter)
        {

            binarywriter.Write(sendablemessages.Count);

            for (int i = 0; i < sendablemessages.Count; ++i)
            {
                sendablemessages[i].SaveSendableMessage(binarywriter);
            }
        }

        public void LoadPendingMessagesToSend(GalvoVio.Reader reader, int VersionForLoad)
        {
            int NumToLoad = 0;

            reader.ReadInt("p", ref NumToLoad);

            // The list is replaced, not appended to, so loading twice does not double the queue.
            sendablemessages = new List<SendableMessage>();
            for (int i = 0; i < NumToLoad; ++i)
            {
                sendablemessages.Add(new SendableMessage(reader, VersionForLoad));
            }


            // For version 12 or lower the entries are still read first, which moves the reader
            // past them, and only then thrown away.
            if (VersionForLoad <= 12)
            {
                System.Console.WriteLine("discarding sendablemessages list of : " + sendablemessages.Count.ToString());

                sendablemessages = new List<SendableMessage>();
            }

        }


        public void LoadPendingMessagesToSend(BinaryReader binaryreader, int VersionForLoad)
        {
            int NumToLoad = 0;

            NumToLoad = binaryreader.ReadInt32();

            sendablemessages = new List<SendableMessage>();
            for (int i = 0; i < NumToLoad; ++i)
            {
                sendablemessages.Add(new SendableMessage(binaryreader, VersionForLoad));
            }


            // Same discard rule as the named-key loader. The records were read above, so the
            // BinaryReader stays aligned for whatever follows.
            if (VersionForLoad <= 12)
            {
                sendablemessages = new List<SendableMessage>();
            }


        }
    }
}
