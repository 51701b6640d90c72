// Stand-in for the device's share sheet (GeneralShare): logs what it is handed.
using UnityEngine;

public class GeneralShare
{
	public void shareText(string subject, string body)
	{
		Debug.Log("Share sheet: " + subject + ": " + body);
	}
}
