/*
 * Adapts the Xamarin.Facebook callback interface to three settable delegates; any delegate left
 * null makes its matching event do nothing.
 */
using Android.Runtime;
using Java.Lang;
using Spring.Comms;
using System;
using Xamarin.Facebook;

namespace BrasaVel.Facebook
{
    internal class FacebookCallback<TResult> : Java.Lang.Object, IFacebookCallback
        where TResult : Java.Lang.Object
    {
        public Action HandleCancel { get; set; }
        public Action<FacebookException> HandleError { get; set; }
        public Action<TResult> HandleSuccess { get; set; }

        public void OnCancel()
        {
            HandleCancel?.Invoke();
        }

        public void OnError(FacebookException error)
        {
            HandleError?.Invoke(error);
        }

        public void OnSuccess(Java.Lang.Object result)
        {
            // The result arrives as a plain Java object and is cast to TResult through JavaCast
            // before the handler sees it.
            HandleSuccess?.Invoke(result.JavaCast<TResult>());
        }
    }
}
