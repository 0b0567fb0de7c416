// Stand-in for the Kongregate game portal's statistics API: SubmitData reports each value on
// standard error instead of sending it to the portal.
using System;

public static class KongregateAPI {
	public static void SubmitData(string name, int value) {
		Console.Error.WriteLine("KongregateAPI.SubmitData " + name + " " + value);
	}
}
