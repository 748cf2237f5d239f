/*
 * Builds an IAPUser with purchases in several states, saves it once through the engine's Writer
 * and once through a BinaryWriter into one stream, and loads both back in that order. The two
 * saves sit back to back with no rewind between them, so each loader must read exactly its own
 * bytes for the second to start in the right place and for the stream to end at its length.
 */
using System.IO;
using GalvoVio;
using SpringIAP.IAP_User;
using SpringIAP.Purchase;
using Tests.Server;
using Xunit;

namespace Tests.IAP
{
    [Collection(TestServer.Collection)]
    public class IAPUserTests
    {
        /// <summary>
        /// Leaves one unvalidated success, one given purchase, one server rejection and 22
        /// completed entries; 22 is two more than the binary save keeps, so its trimming shows.
        /// </summary>
        static IAPUser UserWithPurchases()
        {
            IAPUser user = new IAPUser();
            user.PurchaseCallBackCompleted(new PurchaseEntry(new[] { "coins", "order-1", "token-1" }), PurchaseState.NoServerConnection_UnvallidatedSuccess);
            PurchaseEntry given = new PurchaseEntry(new[] { "gems", "order-2", "token-2" });
            user.PurchaseCallBackCompleted(given, PurchaseState.PurchaseSuccess);
            user.GiveStuffToPlayer_localConsume(given);
            // PlatformHolderReturnedToClient makes the entry that the rejection below is recorded
            // against.
            PurchaseEntry rejected = user.PlatformHolderReturnedToClient(new[] { "gems", "order-3", "token-3" });
            user.PurchaseCallBackCompleted(rejected, PurchaseState.RejectedBySpringServer);
            for (int i = 0; i < 22; i++)
            {
                user.CompletedTransactions.AddNewEntry(new[] { "gems", "done-" + i, "token-done-" + i });
            }
            return user;
        }

        /// <summary>
        /// Compares sets by their raw purchase data arrays, in list order.
        /// </summary>
        static string[][] Entries(PurchaseSet set)
        {
            return set.entries.ConvertAll(e => e.PurchaseData).ToArray();
        }

        /// <summary>
        /// Covers every set except CompletedTransactions, which the test compares on its own
        /// because the binary path trims it.
        /// </summary>
        static void AssertSameSets(IAPUser expected, IAPUser loaded)
        {
            Assert.Equal(expected.NumUnvalidatedSuccesses, loaded.NumUnvalidatedSuccesses);
            Assert.Equal(expected.CanGiveBenefitOfDoubt(), loaded.CanGiveBenefitOfDoubt());
            Assert.Equal(Entries(expected.FailedTransactions), Entries(loaded.FailedTransactions));
            Assert.Equal(Entries(expected.UncomsumedTransactions), Entries(loaded.UncomsumedTransactions));
            Assert.Equal(Entries(expected.NonConnectedTransactions), Entries(loaded.NonConnectedTransactions));
            Assert.Equal(Entries(expected.CompletedTransactions_WaitingForConsumptionFromPlatformHolder), Entries(loaded.CompletedTransactions_WaitingForConsumptionFromPlatformHolder));
            Assert.Equal(Entries(expected.FraudulentTransactions), Entries(loaded.FraudulentTransactions));
        }

        [Fact]
        public void AUserSavedWithTheEnginesWriterOrABinaryWriterLoadsBackTheSameEntries()
        {
            IAPUser user = UserWithPurchases();
            // The test expects this user to get no benefit of the doubt, and AssertSameSets then
            // checks the loaded copies agree.
            Assert.False(user.CanGiveBenefitOfDoubt());
            Assert.Equal(1, user.NumUnvalidatedSuccesses);

            var stream = new MemoryStream();
            user.SaveIAPUser(new Writer(stream));
            // Appended after the Writer's bytes in the same stream.
            user.SaveIAPUser(new BinaryWriter(stream));
            stream.Position = 0;
            IAPUser loaded = new IAPUser();
            IAPUser binaryLoaded = new IAPUser();
            loaded.LoadIAPUser(new Reader(stream));
            // Reading starts at 0, so the Reader must stop exactly where the BinaryWriter's bytes
            // begin.
            binaryLoaded.LoadIAPUser(new BinaryReader(stream));
            Assert.Equal(stream.Length, stream.Position);

            AssertSameSets(user, loaded);
            AssertSameSets(user, binaryLoaded);
            // The Writer path keeps all 22 completed entries; the binary one drops the first two,
            // leaving done-2 through done-21.
            Assert.Equal(Entries(user.CompletedTransactions), Entries(loaded.CompletedTransactions));
            // The binary save keeps only the last twenty entries of each set.
            Assert.Equal(Entries(user.CompletedTransactions)[2..], Entries(binaryLoaded.CompletedTransactions));
        }
    }
}
