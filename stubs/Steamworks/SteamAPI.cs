// Stand-in for Steamworks.NET's SteamAPI, Callback<T> and CallResult<T> (the Steam client is not
// available here): the other stand-in calls queue their answers, and RunCallbacks hands them to
// the handlers the game registered.
using System;
using System.Collections.Generic;

namespace Steamworks
{
	public static class SteamAPI
	{
		internal static List<object> handlers = new List<object>();
		private static List<Action> answers = new List<Action>();
		private static ulong lastCall;

		internal static void Post(Action answer)
		{
			answers.Add(answer);
		}

		internal static ulong NextCall()
		{
			return ++lastCall;
		}

		// Answers posted while these run wait for the next call.
		public static void RunCallbacks()
		{
			List<Action> due = answers;
			answers = new List<Action>();
			foreach (Action answer in due)
				answer();
		}

		// Forgets handlers, queued answers, achievements and leaderboards. For a test to call before
		// it builds its world.
		public static void ResetForTests()
		{
			handlers.Clear();
			answers.Clear();
			SteamUserStats.Reset();
		}
	}

	public class Callback<T>
	{
		private Action<T> handler;

		public static Callback<T> Create(Action<T> handler)
		{
			Callback<T> callback = new Callback<T>();
			callback.handler = handler;
			SteamAPI.handlers.Add(callback);
			return callback;
		}

		internal static void Post(T answer)
		{
			SteamAPI.Post(delegate
			{
				foreach (object o in SteamAPI.handlers.ToArray())
					if (o is Callback<T> callback)
						callback.handler(answer);
			});
		}
	}

	public class CallResult<T>
	{
		private Action<T, bool> handler;
		private ulong call;

		public static CallResult<T> Create(Action<T, bool> handler)
		{
			CallResult<T> callResult = new CallResult<T>();
			callResult.handler = handler;
			SteamAPI.handlers.Add(callResult);
			return callResult;
		}

		// Waits for the answer to this call; an earlier call it waited for is no longer answered here.
		public void Set(ulong call)
		{
			this.call = call;
		}

		internal static ulong Post(T answer)
		{
			ulong call = SteamAPI.NextCall();
			SteamAPI.Post(delegate
			{
				foreach (object o in SteamAPI.handlers.ToArray())
					if (o is CallResult<T> callResult && callResult.call == call)
					{
						callResult.call = 0;
						callResult.handler(answer, false);
					}
			});
			return call;
		}
	}
}
