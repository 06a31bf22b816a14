using Disconnect;
using DevToDev;
using UnityEngine;
using Assets._11_WWR.ExportedFromTestBranchFromVehicles.RobotsAnimationDemo.Scripts.HelpTools;

namespace Scripts.Analytics
{
	public class DevToDevAnalyticsWrapper : SingletonMonoBehaviour<DevToDevAnalyticsWrapper>
	{
		private const string APPID_DEFAULT = "<DEVTODEV_APP_ID>";
		private const string KEY_DEFAULT = "<DEVTODEV_SECRET_KEY>";

		private const string APPID_ANDROID = "<DEVTODEV_APP_ID>";
		private const string KEY_ANDROID = "<DEVTODEV_SECRET_KEY>";

		private const string APPID_WebGL = "<DEVTODEV_WEBGL_APP_ID>";
		private const string KEY_WebGL = "<DEVTODEV_WEBGL_SECRET_KEY>";

		public static bool IsReady = false;

		[SerializeField] private bool _useDebugLogs;

		private bool _needSendStartAnalytic = true;

		#region MonoBehaviour

		protected override void Awake()
		{
			DontDestroyOnLoad(gameObject);
			base.Awake();
			DevToDev.Analytics.SetActiveLog(_useDebugLogs);
			Dispatcher.Subscribe(EventId.ServerDataReceived, OnServerDataReceived);
			Dispatcher.Subscribe(EventId.AfterHangarInit, OnAfterHangarInit);
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			Dispatcher.Unsubscribe(EventId.ServerDataReceived, OnServerDataReceived);
			Dispatcher.Unsubscribe(EventId.AfterHangarInit, OnAfterHangarInit);
		}

		#endregion

		private static void DevToDevInitWithUserId(string userId)
		{
			var appKey = APPID_DEFAULT;
			var apiKey = KEY_DEFAULT;
#if UNITY_ANDROID
			appKey = APPID_ANDROID;
			apiKey = KEY_ANDROID;
#elif UNITY_WEBGL
			appKey = APPID_WebGL;
			apiKey = KEY_WebGL;
#endif
			DevToDev.Analytics.UserId = userId;
			DevToDev.Analytics.ApplicationVersion = Application.version;
			DevToDev.Analytics.Initialize(appKey, apiKey);
			IsReady = true;
		}

		private void OnServerDataReceived(EventId eId, EventInfo ei)
		{
			DevToDevInitWithUserId(string.Format("{0}{1}", Http.Manager.Instance().Region, ProfileInfo.profileId));
			SendStartEvent();
		}

		private void SendStartEvent()
		{
			if (!_needSendStartAnalytic)
			{
				return;
			}

			_needSendStartAnalytic = false;

			var parameters = new CustomEventParams();
			parameters.AddParam("Region", Http.Manager.Instance().Region.ToString());
			parameters.AddParam("Platform", Application.platform.ToString());
			DTDHelpTools.SendEvent("PlayerEnterInGame", parameters);
		}

		private void OnAfterHangarInit(EventId id, EventInfo info)
		{
			if (!IsReady)
			{
				return;
			}

			ForceSendBufferedEvents();
		}

		private void ForceSendBufferedEvents()
		{
			DevToDev.Analytics.SendBufferedEvents();
		}
	}
}
