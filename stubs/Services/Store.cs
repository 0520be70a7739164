// Stand-in for the app store's billing service (not rebuilt). It records each purchase asked for
// and answers unpaid; only a test's own call to AnswerPaid makes it answer paid.
using System.Collections.Generic;

public static class Store
{
	static bool paid;

	public static readonly List<string> requests = new List<string>();

	public static void AnswerPaid(bool value) { paid = value; }

	/// <summary>True when the purchase was paid.</summary>
	public static bool Purchase(string productId)
	{
		requests.Add(productId);
		return paid;
	}
}
