// Stand-in for Google Play services' Android.Gms.Common.Apis: a client that never connects, since nobody is signed in
// on this device, unless a test signs a player in (GoogleApiClient.SignedInPlayer); pending results answer at once.
using System;
using Android.Content;
using Android.Gms.Games;
using Android.OS;

namespace Android.Gms.Common.Apis
{
    public class Api : Java.Lang.Object
    {
    }

    public class Scope : Java.Lang.Object
    {
    }

    public class Status : Java.Lang.Object
    {
        public Status(int statusCode)
        {
            StatusCode = statusCode;
        }

        public int StatusCode { get; }
        public bool IsSuccess { get { return StatusCode <= 0; } }
        // 16 is the SDK's CANCELED.
        public bool IsCanceled { get { return StatusCode == 16; } }
    }

    public interface IResultCallback
    {
        void OnResult(Java.Lang.Object result);
    }

    public class ResultCallback<T> : Java.Lang.Object, IResultCallback
    {
        private readonly Action<T> onResult;

        public ResultCallback(Action<T> onResult)
        {
            this.onResult = onResult;
        }

        public void OnResult(Java.Lang.Object result)
        {
            onResult((T)(object)result);
        }
    }

    public class PendingResult : Java.Lang.Object
    {
        private readonly Java.Lang.Object result;

        internal PendingResult(Java.Lang.Object result)
        {
            this.result = result;
        }

        public Java.Lang.Object Await()
        {
            return result;
        }

        /// <summary>
        /// The callback runs inside this call rather than being posted to the main thread as Play
        /// services does.
        /// </summary>
        public void SetResultCallback(IResultCallback callback)
        {
            callback.OnResult(result);
        }

        public void SetResultCallback<T>(Action<T> callback)
        {
            callback((T)(object)result);
        }
    }

    public class GoogleApiClient : Java.Lang.Object
    {
        /// <summary>
        /// The player signed in on this device: nobody, so every connection fails, unless a test sets one.
        /// </summary>
        public static IPlayer SignedInPlayer;

        private IConnectionCallbacks connectionCallbacks;
        private IOnConnectionFailedListener connectionFailedListener;

        public bool IsConnected { get; private set; }
        // Connect answers at once, so the client is never left connecting.
        public bool IsConnecting { get { return false; } }

        /// <summary>
        /// The outcome arrives inside this call, before Connect returns, where Play services
        /// connects in the background and calls back later on the main thread.
        /// </summary>
        public void Connect()
        {
            if (SignedInPlayer == null)
            {
                connectionFailedListener.OnConnectionFailed(new ConnectionResult());
                return;
            }
            IsConnected = true;
            connectionCallbacks.OnConnected(null);
        }

        public void Reconnect()
        {
            Disconnect();
            Connect();
        }

        public void Disconnect()
        {
            IsConnected = false;
        }

        public interface IConnectionCallbacks
        {
            void OnConnected(Bundle connectionHint);
            void OnConnectionSuspended(int cause);
        }

        public interface IOnConnectionFailedListener
        {
            void OnConnectionFailed(ConnectionResult result);
        }

        public class Builder : Java.Lang.Object
        {
            private readonly GoogleApiClient client = new GoogleApiClient();

            public Builder(Context context, IConnectionCallbacks connectionCallbacks, IOnConnectionFailedListener connectionFailedListener)
            {
                AddConnectionCallbacks(connectionCallbacks);
                AddOnConnectionFailedListener(connectionFailedListener);
            }

            /// <summary>
            /// The API and scope are dropped, and Build never checks that an API was added, where
            /// Play services' builder throws without one.
            /// </summary>
            public Builder AddApi(Api api) { return this; }
            public Builder AddScope(Scope scope) { return this; }

            public Builder AddConnectionCallbacks(IConnectionCallbacks callbacks)
            {
                client.connectionCallbacks = callbacks;
                return this;
            }

            public Builder AddOnConnectionFailedListener(IOnConnectionFailedListener listener)
            {
                client.connectionFailedListener = listener;
                return this;
            }

            public GoogleApiClient Build()
            {
                return client;
            }
        }
    }
}
