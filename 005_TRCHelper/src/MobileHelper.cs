/*
 * Keeps the main activity so that QuitMobileGame can finish its task stack and then kill the
 * process. Before InitMobileHelper runs, quitting does nothing.
 */
using Android.App;
using Android.OS;

namespace TRC_Helper {
	public class MobileHelper {
		static Activity refMainActivity;
		public static void InitMobileHelper(Activity mainActivity) {
			refMainActivity = mainActivity;
		}

		public static void QuitMobileGame() {
			if (refMainActivity != null) {
				refMainActivity.FinishAffinity();
				Process.KillProcess(Process.MyPid());
			}
		}

	}
}
