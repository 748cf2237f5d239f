// Stand-in for Google Play Games services' saved games (Android.Gms.Games.Snapshot): the types saves are handed; no
// snapshot is ever opened here.
using Android.Gms.Common.Apis;

namespace Android.Gms.Games.Snapshot
{
    public interface ISnapshotsOpenSnapshotResult
    {
        Status Status { get; }
        ISnapshot Snapshot { get; }
        string ConflictId { get; }
        ISnapshot ConflictingSnapshot { get; }
    }

    public interface ISnapshotsCommitSnapshotResult
    {
        Status Status { get; }
    }

    public interface ISnapshot
    {
        ISnapshotContents SnapshotContents { get; }
        ISnapshotMetadata Metadata { get; }
    }

    public interface ISnapshotContents
    {
        bool WriteBytes(byte[] content);
        byte[] ReadFully();
    }

    public interface ISnapshotMetadata
    {
        long LastModifiedTimestamp { get; }
    }

    public interface ISnapshotMetadataChange
    {
    }

    public class SnapshotMetadataChangeBuilder : Java.Lang.Object
    {
        /// <summary>
        /// Cover image and description are dropped, so the built change carries nothing.
        /// </summary>
        public SnapshotMetadataChangeBuilder SetCoverImage(Android.Graphics.Bitmap coverImage) { return this; }
        public SnapshotMetadataChangeBuilder SetDescription(string description) { return this; }

        public ISnapshotMetadataChange Build()
        {
            return new MetadataChange();
        }

        private class MetadataChange : Java.Lang.Object, ISnapshotMetadataChange
        {
        }
    }

    public class SnapshotMetadataEntity : Java.Lang.Object
    {
        /// <summary>
        /// Never set, so always null here, where a real entity names its snapshot.
        /// </summary>
        public string UniqueName { get; }
    }
}
