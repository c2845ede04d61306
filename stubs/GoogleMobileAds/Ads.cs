// Stand-in for the ad service: no network and no ads. Every request loads a blank ad at once, and a
// shown interstitial closes at once.
using System;

namespace GoogleMobileAds.Api {

	public enum AdPosition { Bottom }

	public enum Gender { Male }

	public class AdSize {

		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdFailedToLoadEventArgs : EventArgs {

		public string Message;
	}

	/// <summary>
	/// The blank ad has no targeting, so the builder keeps nothing.
	/// </summary>
	public class AdRequest {

		public const string TestDeviceSimulator = "SIMULATOR";

		public class Builder {

			public Builder AddTestDevice(string deviceId) {
				return this;
			}

			public Builder AddKeyword(string keyword) {
				return this;
			}

			public Builder SetGender(Gender gender) {
				return this;
			}

			public Builder SetBirthday(DateTime birthday) {
				return this;
			}

			public Builder TagForChildDirectedTreatment(bool tag) {
				return this;
			}

			public Builder AddExtra(string key, string value) {
				return this;
			}

			public AdRequest Build() {
				return new AdRequest();
			}
		}
	}

	/// <summary>
	/// What banners and interstitials share: their events and loading.
	/// </summary>
	public class Ad {

		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosing;
		public event EventHandler<EventArgs> AdClosed;
		public event EventHandler<EventArgs> AdLeftApplication;
		protected bool loaded;

		public void LoadAd(AdRequest request) {
			loaded = true;
			AdLoaded?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Releases the ad: it is no longer loaded and its handlers are dropped.
		/// </summary>
		public void Destroy() {
			loaded = false;
			AdLoaded = AdOpened = AdClosing = AdClosed = AdLeftApplication = null;
			AdFailedToLoad = null;
		}

		protected void OpenAndClose() {
			AdOpened?.Invoke(this, EventArgs.Empty);
			AdClosing?.Invoke(this, EventArgs.Empty);
			AdClosed?.Invoke(this, EventArgs.Empty);
		}
	}

	public class BannerView : Ad {

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) {
		}
	}

	/// <summary>
	/// Loaded from LoadAd until Show.
	/// </summary>
	public class InterstitialAd : Ad {

		public InterstitialAd(string adUnitId) {
		}

		public bool IsLoaded() {
			return loaded;
		}

		public void Show() {
			loaded = false;
			OpenAndClose();
		}
	}
}
