// Stand-in for the Play Games sign-in service: Activate makes it the Social platform; sign-in
// answers after a short delay with the next planned answer (SIGN_IN=ok,fail,... in the
// environment; default ok, the last answer repeats); each report and UI asked for is printed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();
		/// <summary>The answers that the coming sign-ins get, in turn.</summary>
		public static Queue<bool> SignInAnswers = Planned();

		private bool signedIn;

		public static ISocialPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		private static Queue<bool> Planned()
		{
			string plan = Environment.GetEnvironmentVariable("SIGN_IN") ?? "ok";
			return new Queue<bool>(plan.Split(',').Select(a => a.Trim() != "fail"));
		}

		public ILocalUser localUser
		{
			get { return this; }
		}

		public bool authenticated
		{
			get { return signedIn; }
		}

		public void SignOut()
		{
			signedIn = false;
		}

		public void Authenticate(Action<bool> callback)
		{
			Engine.Print("sign-in", "asked");
			bool answer = SignInAnswers.Count > 1 ? SignInAnswers.Dequeue() : SignInAnswers.Count == 1 && SignInAnswers.Peek();
			Engine.After(1f, () =>
			{
				signedIn = answer;
				Engine.Print("sign-in", answer ? "signed in" : "failed");
				callback(answer);
			});
		}

		public void ShowLeaderboardUI()
		{
			Engine.Print("sign-in", "leaderboard UI");
		}

		public void ShowAchievementsUI()
		{
			Engine.Print("sign-in", "achievements UI");
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			Engine.Print("sign-in", "score " + score + " to " + board);
			callback(signedIn);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Engine.Print("sign-in", "achievement " + achievementID + " " + progress);
			callback(signedIn);
		}
	}
}
