/*
 * Starts Microsoft App Center with whichever of Crashes and Analytics the caller enables. It then
 * creates nested helpers that read, on a background task, whether their service is enabled.
 * Callers use the lazily created Singleton and call Initialize before tracking. AnalyticsManager
 * skips events while its cached flag is false.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.App;
using Android.OS;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

namespace AnalyticsWrapper.MicrosoftAppCenter
{
	public class AppCenterManager
	{
		private static AppCenterManager instance;

		private AnalyticsManager analyticsManager;
		private CrashManager crashManager;

		public static AppCenterManager Singleton
		{
			get
			{
				// The instance is created on first access and reused after that.
				if (instance == null)
				{
					instance = new AppCenterManager();
				}
				return instance;
			}
		}

		public void Initialize(Context appContext, string appSecret, bool enableCrashes = false, bool enableAnalytics = false)
		{
			// With both flags false, nothing starts and both helpers stay null, so TestCrash and
			// TrackAnalyticsEvent would then throw.
			if (!enableCrashes && !enableAnalytics)
			{
				return;
			}
			if (enableCrashes && !enableAnalytics)
			{
				AppCenter.Start(appSecret, typeof(Crashes));
			}
			else if (!enableCrashes & enableAnalytics)
			{
				AppCenter.Start(appSecret, typeof(Analytics));
			}
			else if (enableCrashes & enableAnalytics)
			{
				AppCenter.Start(appSecret, typeof(Analytics), typeof(Crashes));
			}
			analyticsManager = new AnalyticsManager();
			crashManager = new CrashManager();

			// Both Init methods are async void, so this task finishes at their first await, not
			// when their flags are set.
			var initTask = new System.Threading.Tasks.Task(() =>
			{
				analyticsManager.Init();

				crashManager.Init(appContext);
			});
			initTask.Start();
		}

		public void TestCrash()
		{
			crashManager.TestCrash();
		}

		/// <summary>
		/// Forwards to App Center's TrackEvent, so Initialize must have run.
		/// </summary>
		public void TrackAnalyticsEvent(string eventName, Dictionary<string, string> properties)
		{
			analyticsManager.TrackEvent(eventName, properties);
		}

		private class AnalyticsManager
		{
			bool IsEnabled;
			internal async void Init()
			{
				// The flag stays false until this await completes, so events tracked before then
				// are skipped.
				IsEnabled = await Analytics.IsEnabledAsync();
			}

			public void TrackEvent(string eventName, Dictionary<string, string> properties = null)
			{
				if (!IsEnabled)
					return;
				Analytics.TrackEvent(eventName, properties);
			}
		}
		private class CrashManager
		{
			bool IsEnabled;
			bool DidAppCrash;
			Android.App.AlertDialog alertDialog;

			internal async void Init(Android.Content.Context appContext)
			{
				IsEnabled = await Crashes.IsEnabledAsync();
				if (IsEnabled)
				{
					System.Console.WriteLine("[AppCenterManager] Crash tracking is enabled");
				}
			}

			internal void TestCrash()
			{
			}


			void CreateUserConfirmationDialog(Context context)
			{
				// The neutral button is Send and the positive button is Always send. Each handler
				// passes the matching choice to Crashes.
				alertDialog = new AlertDialog.Builder(context).
					SetTitle("Crash detected").
					SetMessage("A crash has been detected. Do you want to send a report to the developers?").
					SetNegativeButton("Don't send", OnDontSendClicked).
					SetNeutralButton("Send", OnSendClicked).
					SetPositiveButton("Always send", OnAlwaysSendClicked).
					Create();
			}

			void OnDontSendClicked(object sender, EventArgs e)
			{
				Crashes.NotifyUserConfirmation(UserConfirmation.DontSend);
			}

			void OnSendClicked(object sender, EventArgs e)
			{
				Crashes.NotifyUserConfirmation(UserConfirmation.Send);
			}

			void OnAlwaysSendClicked(object sender, EventArgs e)
			{
				Crashes.NotifyUserConfirmation(UserConfirmation.AlwaysSend);
			}

			public enum SendCrashConfirmation
            {
				DONTSEND       = 0,
				SEND           = 1,
				ALWAYSSEND     = 2
			}

		}
	}
}
