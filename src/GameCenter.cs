/*
 * Wraps Unity's Social API. Init authenticates the local user, ReportScore posts to one fixed
 * leaderboard ID, and ShowLeaderBoard opens the platform UI.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GameCenter : MonoBehaviour 
{
	string leaderboardID = "walkalone_highscore";

	public void Init () 
	{
		Social.localUser.Authenticate((bool success) => {
			if(success)
				Debug.Log("==iOS GC authenticate OK");
			else
				Debug.Log("==iOS GC authenticate Failed");
		});
	}
		
	public void ShowLeaderBoard()
	{
		Social.ShowLeaderboardUI();
	}
		
	public void ReportScore(long score)
	{
		// A score reported before authentication succeeds is logged and dropped, not queued.
		if(Social.localUser.authenticated)
		{
			Social.ReportScore(score, leaderboardID, (bool success) => {
				if(success)
					Debug.Log("==iOS GC report score ok: " + score);
				else
					Debug.Log("==iOS GC report score Failed: " + leaderboardID);
			});
		}
		else
		{
			Debug.Log("==iOS GC can't report score, not authenticated");
		}
	}


}
