/*
 * Schedules repeating local notifications through the VoxelBusters native plugin. Each setter
 * fills the shared static fields with a localized title, a randomly chosen localized message, an
 * icon name and a sound name. It then passes a 24-hour delay to CreateNotification, which reads
 * those fields to build a notification that repeats daily. Because the fields are shared statics,
 * CreateNotification uses whatever values the most recent setter stored.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;

public static class NotificationScript
{
	#region Private Variables
	/// <summary>
	/// Delay before the first firing, 86400 seconds, used by both setters.
	/// </summary>
	private static TimeSpan twentyFourHoursTimeSpan = new TimeSpan(24, 0, 0);

	#endregion Private Variables

	#region Public Variables

	public static string NameOnNotification;
	public static string ContentOnNotification;
	public static string ImageOfNotification;
	public static string SoundOfNotification;
	#endregion Public Variables

	#region Unity Methods
	#endregion Unity Methods

	#region UI Callbacks
	public static void CancelAllLocalNotifications()
	{
		NPBinding.NotificationService.CancelAllLocalNotification ();
	}

	// Sets a daily gift notification
	public static void SetDailyGiftNotification()
	{
		NameOnNotification = LocalizationService.GetLocalLanguage (LocalizationKey.NAME_OF_NOTIFICATION);

		// The integer overload of Random.Range excludes its upper bound, so the result is 1 to 5.
		// Each value has a branch, so a message is always assigned.
		int notificationNo = UnityEngine.Random.Range (1, 6);

		if (notificationNo == 1) {
			ContentOnNotification = LocalizationService.GetLocalLanguage (LocalizationKey.NOTIFICATION_1);	
		} else if (notificationNo == 2) {
			ContentOnNotification = LocalizationService.GetLocalLanguage (LocalizationKey.NOTIFICATION_2);
		} else if (notificationNo == 3) {
			ContentOnNotification = LocalizationService.GetLocalLanguage (LocalizationKey.NOTIFICATION_3);
		} else if (notificationNo == 4) {
			ContentOnNotification = LocalizationService.GetLocalLanguage (LocalizationKey.NOTIFICATION_4);
		} else if (notificationNo == 5) {
			ContentOnNotification = LocalizationService.GetLocalLanguage (LocalizationKey.NOTIFICATION_5);
		}

		ImageOfNotification = "CarIcon.png";
		SoundOfNotification = "RevengeSound.wav";

		// TotalSeconds is the double 86400.0, which converts exactly to 86400.
		long sec=Convert.ToInt64(twentyFourHoursTimeSpan.TotalSeconds);

		// The DAY interval makes the notification fire again every day after its first firing.
		NPBinding.NotificationService.ScheduleLocalNotification(CreateNotification(sec, eNotificationRepeatInterval.DAY));
	}

	// Sets a 24 hour notification
	public static void SetTwentyFourHourNotification()
	{
		// Follows the same steps as SetDailyGiftNotification and schedules the same 24-hour,
		// daily-repeating notification.
		NameOnNotification = LocalizationService.GetLocalLanguage (LocalizationKey.NAME_OF_NOTIFICATION);

		int notificationNo = UnityEngine.Random.Range (1, 6);

		if (notificationNo == 1) {
			ContentOnNotification = LocalizationService.GetLocalLanguage (LocalizationKey.NOTIFICATION_1);	
		} else if (notificationNo == 2) {
			ContentOnNotification = LocalizationService.GetLocalLanguage (LocalizationKey.NOTIFICATION_2);
		} else if (notificationNo == 3) {
			ContentOnNotification = LocalizationService.GetLocalLanguage (LocalizationKey.NOTIFICATION_3);
		} else if (notificationNo == 4) {
			ContentOnNotification = LocalizationService.GetLocalLanguage (LocalizationKey.NOTIFICATION_4);
		} else if (notificationNo == 5) {
			ContentOnNotification = LocalizationService.GetLocalLanguage (LocalizationKey.NOTIFICATION_5);
		}

		ImageOfNotification = "CarIcon.png";
		SoundOfNotification = "RevengeSound.wav";

		long sec=Convert.ToInt64(twentyFourHoursTimeSpan.TotalSeconds);

		NPBinding.NotificationService.ScheduleLocalNotification(CreateNotification(sec, eNotificationRepeatInterval.DAY));
	}

	// Create a notification
	static CrossPlatformNotification CreateNotification(long _fireAfterSec, eNotificationRepeatInterval _repeatInterval)
	{

		// Android-only properties. The title and large icon come from the shared fields, while the
		// ticker is fixed text and is not localized.
		CrossPlatformNotification.AndroidSpecificProperties _android = new CrossPlatformNotification.AndroidSpecificProperties();
		_android.ContentTitle = NameOnNotification;
		_android.TickerText   = "ticker ticks over here";
		_android.LargeIcon    = ImageOfNotification;

		// FireDate is local time now plus the delay. The alert body and sound come from the static
		// fields set just before this call.
		CrossPlatformNotification _notification = new CrossPlatformNotification()
		{
			AlertBody         = ContentOnNotification,
			FireDate          = System.DateTime.Now.AddSeconds(_fireAfterSec),
			RepeatInterval    = _repeatInterval,
			SoundName         = SoundOfNotification,
			AndroidProperties = _android,
		};

		return _notification;
	}
	#endregion UI Callbacks

	#region Callback Methods
	#endregion Callback Methods
}
