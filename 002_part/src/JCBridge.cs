/*
 * Collects leaderboard, achievement and interstitial requests as static fields: SubmitScore
 * records a leaderboard number and a score, and each Launch method raises its own flag.
 */
using UnityEngine;

public class JCBridge : MonoBehaviour {
	
	/// <summary>
	/// Clears every request when the object wakes; nothing shown here lowers a flag once it is
	/// raised.
	/// </summary>
	void Awake()
	{
		inAppRequest=0;
		inAppResponse=0;
		lbNumber=0;
		lbScore=0;
		lbLaunch=false;
		achLaunch=false;
		interstitialLaunch=false;
	}
	
	public static int inAppRequest;
	public static int inAppResponse;
	
	public static int lbNumber;
	public static int lbScore;
	public static bool lbLaunch;
	
	public static bool achLaunch;
	
	public static bool interstitialLaunch;
	
	public static void SubmitScore(int leaderboardSerialNumberInUltimateMobileSettings, int leaderboardScoreToBeSubmitted)
	{
		lbNumber=leaderboardSerialNumberInUltimateMobileSettings;
		lbScore=leaderboardScoreToBeSubmitted;
	}
	
	public static void LaunchLeaderboards()
	{
		lbLaunch=true;
	}
	
	public static void LaunchAchievements()
	{
		achLaunch=true;
	}
	
	public static void LaunchAdInterstitial()
	{
		interstitialLaunch=true;
	}
}
