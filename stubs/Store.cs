// Stand-in for the app store wrapper (StoreControl): nothing is bought. It prints the request and answers on
// the next frame with 2, "not made"; only a test's own call sets answer to 1.
using System;
using UnityEngine;

public static class StoreControl
{
	public static int answer = 2;

	public static void Purchase(string productName, Action<int> callback)
	{
		int state = answer;
		Console.WriteLine("store asked for " + productName);
		Engine.Later(() =>
		{
			Console.WriteLine("store answered " + state);
			callback(state);
		});
	}
}
