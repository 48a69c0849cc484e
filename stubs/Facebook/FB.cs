// Stand-in for the Facebook SDK's sign-in. A login answers cancelled and IsLoggedIn stays false;
// only a test's own call to FacebookStandIn may log a player in.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void FacebookDelegate<T>(T result);
	public enum HttpMethod { GET }

	public class LoginResult
	{
		public bool Cancelled;
		public string Error;
	}

	public class GraphResult
	{
		public Texture2D Texture;
	}

	public static class FB
	{
		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get; internal set; }
		public static void Init(InitDelegate onInit) { IsInitialized = true; onInit(); }
		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<LoginResult> callback)
		{
			IsLoggedIn = FacebookStandIn.answerLoggedIn;
			callback(new LoginResult { Cancelled = !IsLoggedIn });
		}
		/// <summary>Only the profile picture is asked for: a blank picture of the logged-in player.</summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<GraphResult> callback)
		{
			callback(new GraphResult { Texture = IsLoggedIn ? new Texture2D(50, 50) { name = "avatar" } : null });
		}
	}

	/// <summary>For tests only: a player who does log in.</summary>
	public static class FacebookStandIn
	{
		public static bool answerLoggedIn;
		public static void Clear() { answerLoggedIn = false; FB.IsLoggedIn = false; }
	}
}
