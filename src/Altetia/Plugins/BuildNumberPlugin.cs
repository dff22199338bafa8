using UnityEngine;

namespace Altetia.Plugins {
	public static class BuildNumberPlugin {
		#if UNITY_ANDROID && !UNITY_EDITOR
		public static string GetBuildNumber() {
			AndroidJavaClass _playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			var _activityClass = _playerClass.GetStatic<AndroidJavaObject>("currentActivity");

			AndroidJavaClass BuildNumUtil = new AndroidJavaClass("com.altetia.utils.BuildNumberUtil");
			string buildNumber = BuildNumUtil.CallStatic<string>("getBuildNumber", _activityClass);
			BuildNumUtil.Dispose();

			_activityClass.Dispose();
			_playerClass.Dispose();

			return buildNumber;
		}
		#else
		public static string GetBuildNumber() {
			return null;
		}
		#endif

		// BUILD NUMBER COMPARISON//
		// currentBuild is greater than 0;
		// referenceBuild is less than 0;
		// Are the same = 0;
		public static int CompareBuildNumbers(string _currentBuild, string _referenceBuild) {
			if (string.Equals(_currentBuild,_referenceBuild)) {
				return 0; // same
			}

			// split the clientBuild string into the components, which are separated by periods
			string[] currentBuildComponents = _currentBuild.Split(new char[] {'.'});
			string[] referenceBuildComponents = _referenceBuild.Split(new char[] {'.'});

			int current = currentBuildComponents.Length;
			int reference = referenceBuildComponents.Length;

			// for each component, see if one string has a bigger component than the other
			for (int i = 0; i < Mathf.Max(current, reference); i++) {
				// a component missing from the shorter string counts as 0
				int currentComponent = (i >= current) ? 0 : int.Parse(currentBuildComponents[i]);
				int referenceComponent = (i >= reference) ? 0 : int.Parse(referenceBuildComponents[i]);

				// compare the two integers at the current component
				if (currentComponent < referenceComponent) {
					return -1; // currentBuild less; reference greater
				} else if (currentComponent > referenceComponent) {
					return 1; // currentBuild greater; reference less
				}
			}

			// Not same, but all components are the same; return based on current being greater by default
			return 1; 
		}
	}
}
