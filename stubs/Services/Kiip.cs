// Stand-in for the Kiip rewards service (an ad and reward network, not rebuilt). It records the
// moments it is sent; its content event is raised only when a test asks (SendContent).
using System;
using System.Collections.Generic;

public static class Kiip
{
	public class Content
	{
		public string momentId;
		public int quantity;
	}

	public static event Action<Content> onContentEvent;
	public static event Action onSaveMomentFinishedEvent;

	/// <summary>Every moment saved, with its value (0 when none was given).</summary>
	public static readonly List<KeyValuePair<string, double>> moments = new List<KeyValuePair<string, double>>();

	public static void saveMoment(string momentId) { saveMoment(momentId, 0); }

	public static void saveMoment(string momentId, double value)
	{
		moments.Add(new KeyValuePair<string, double>(momentId, value));
		if (onSaveMomentFinishedEvent != null) onSaveMomentFinishedEvent();
	}

	public static void SendContent(Content content)
	{
		if (onContentEvent != null) onContentEvent(content);
	}
}
