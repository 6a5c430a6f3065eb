// Stands in for the Google Cloud Messaging plug-in (push notifications): no push service exists here, so every
// registration answers with registrationFailedEvent.
using System;

public static class GoogleCloudMessaging
{
	public static void register(string senderId)
	{
		GoogleCloudMessagingManager.RegistrationFailed("no push service here (sender " + senderId + ")");
	}
}

public static class GoogleCloudMessagingManager
{
	public static event Action<string> registrationSucceededEvent;
	public static event Action<string> registrationFailedEvent;

	internal static void RegistrationFailed(string error)
	{
		if (registrationFailedEvent != null)
			registrationFailedEvent(error);
	}
}
