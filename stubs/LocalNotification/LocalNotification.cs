// Stand-in for the local notification plug-in (LocalNotification, outside code).
// There is no device notification centre here: it logs the notification it would schedule or clear.
using System;
using UnityEngine;

public class LocalNotification
{
	private static readonly LocalNotification own = new LocalNotification();

	public static LocalNotification instance
	{
		get { return own; }
	}

	public void SendNotification(DateTime fireDate, string title, string message)
	{
		Debug.Log("LocalNotification: schedule at " + fireDate.ToString("yyyy-MM-dd HH:mm:ss") + " \"" + title + "\" \"" + message + "\"");
	}

	public void ClearNotification()
	{
		Debug.Log("LocalNotification: clear scheduled notifications");
	}
}
