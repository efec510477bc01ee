/*
 * Runs the game loop and holds the shared audio clips. Init resets the reward counts, shows the
 * home screen and loads a banner. StartGame resets the score, restarts GameScene and preloads an
 * interstitial. GameOver shows the result, saves the high score and shows that interstitial if it
 * has loaded. A rewarded Unity ad always leads back into StartGame, but grants the stored rewards
 * only when the video finished. Scenes are found as child components, so they must sit under this
 * object.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public class GameManager : MonoBehaviour
{
	//===============================================

	// music
	public AudioClip sfxClick;
	public AudioClip sfxStart;
	public AudioClip sfxOverShot;
	public AudioClip sfxOverCount;
	public AudioClip sfxOverCountEnd;

	public AudioClip sfxBGM;
	public AudioClip sfxBGEffect;

	public AudioClip[] sfxWalks;
	public AudioClip[] sfxScreams;
	public AudioClip sfxDeath;
	public AudioClip sfxBreath;
	public AudioClip sfxAcid;
	public AudioClip sfxHitShell;
	public AudioClip sfxLaserAim;
	public AudioClip sfxLaserFire;
	public AudioClip sfxBoost;
	public AudioClip sfxExplode;

	public AudioClip sfxAidKit;
	public AudioClip sfxRecover;
	public AudioClip sfxGetBullet;
	public AudioClip sfxGearsGet;
	public AudioClip sfxReload;
	public AudioClip sfxPowerUp;
	public AudioClip sfxPowerGet;

	public AudioClip sfxAlienBite;
	public AudioClip sfxAlienShoot;
	public AudioClip sfxAlienSmoke;
	public AudioClip sfxAlienCrush;
	public AudioClip sfxAlienShot;
	public AudioClip sfxAlienFreeze;
	public AudioClip sfxAlienScream;

	public AudioClip sfxKnifeDraw;
	public AudioClip sfxKnifeSwing;

	public AudioClip sfxPullTrigger;
	public AudioClip sfxPistolFire;
	public AudioClip sfxShotgunFire;
	public AudioClip sfxShotgunReload;
	public AudioClip sfxFlameFire;
	public AudioClip sfxFlameReload;
	public AudioClip sfxMachineGunFire;
	public AudioClip sfxMachineGunCharge;
	public AudioClip sfxMachineGunReload;

	BannerView bannerView;
	InterstitialAd interstitial;

	public int curScore;
	public Color themeColor;

	public int rewardAmmo;
	public int rewardWeapon;
	public int rewardPowerUp;

	//======================================================


	public void Init()
	{
		// The rewards start at zero, so a rewarded restart grants nothing until these fields are
		// set.
		rewardAmmo = rewardWeapon = rewardPowerUp = 0;
		GoHome();
		RequestBanner();
	}


	public void PlayBGM()
	{
		God.audioMgr.SetBGMVolume(0.75f);
		God.audioMgr.PlayBgm(sfxBGM, true);
		God.audioMgr.PlaySfx(God.gm.sfxBGEffect, "pitch", 1f, "volume", 1f, "loop", true);
	}

	public void StopBGM()
	{
		Singleton<OGAudioMgr>.Instance.PauseBgm();
	}


	public void StartGame(bool isRewarded = false)
	{
		// A new interstitial is requested on every start, so one can finish loading before
		// GameOver checks it.
		RequestInterstitial();
		
		God.audioMgr.PlaySfx(God.gm.sfxStart, "pitch", 1f, "volume", 1f);
		God.audioMgr.PlaySfx(God.gm.sfxReload, "pitch", 1f, "volume", 0.75f);

		Camera.main.backgroundColor = God.gm.themeColor;

		curScore = 0;
		Time.timeScale = 1.0f;

		// Stop runs before Open and Play, so a retry or a rewarded restart tears down the previous
		// run the same way GameOver does.
		GetComponentInChildren<GameScene>().Stop();
		GetComponentInChildren<GameScene>().Open();		

		if(isRewarded)
			GetComponentInChildren<GameScene>().Play(rewardAmmo, rewardWeapon, rewardPowerUp);
		else
			GetComponentInChildren<GameScene>().Play(0, 0, 0);

		// This counts every start, including the first one and rewarded restarts.
		God.ds.GameDb.numOfRetries++;
	}

	public void GoHome()
	{
		if(God.ds.GameDb.musicEnabled)
			God.gm.PlayBGM();

		Time.timeScale = 1.0f;
		Camera.main.backgroundColor = God.gm.themeColor;

		// Every BaseScene child is closed first, so only the home scene is left open.
		var scenes = GetComponentsInChildren<BaseScene>();
		foreach(BaseScene s in scenes)
			s.Close();

		GetComponentInChildren<HomeScene>().Open();
	}

	public void GameFinish()
	{
		if(curScore > God.ds.GameDb.highscore)
		{
			God.ds.GameDb.highscore = curScore;
		}

		God.ds.SaveGameDbToDisk();
	}

	public void GameOver()
	{		
		GetComponentInChildren<GameScene>().Stop();
		GetComponentInChildren<ResultScene>().Open();

		// This is computed before GameFinish raises the stored high score. For example, a high of
		// 100 and a score of 120 give true, and then 120 is saved. Done afterwards, curScore could
		// never exceed the stored value. A stored high of 0 means a first score is never flagged
		// as new.
		bool isNewHigh = God.ds.GameDb.highscore > 0 && (curScore > God.ds.GameDb.highscore);
		GetComponentInChildren<ResultScene>().ShowScore(curScore, isNewHigh);
		GameFinish();

		// The ad is skipped if it has not finished loading since StartGame requested it.
		if(interstitial.IsLoaded())
		{
			interstitial.Show();
		}
	}

	public void AddScore(int val)
	{
		// val is the alien's score; with PTS_PER_KILL of 5, an alien worth 2 adds 10.
		int score = val * God.PTS_PER_KILL;
		curScore += score;
		GetComponentInChildren<GameScene>().ShowInfo("PTS + " + score, 1f);
		GetComponentInChildren<GameScene>().UpdateScore(curScore);
	}

	private void RequestBanner()
	{
		// The previous banner is destroyed, so calling this again replaces the banner instead of
		// adding a second one.
		if (this.bannerView != null)
		{
			this.bannerView.Destroy();
		}

		this.bannerView = new BannerView(God.adBannerUnitId, AdSize.Banner, AdPosition.Bottom);

		// Debug builds register the simulator and this device as test devices. Release builds send
		// a plain request.
		if(Debug.isDebugBuild)
		{			
			AdRequest request = new AdRequest.Builder()
				.AddTestDevice("SIMULATOR")
				.AddTestDevice(OGUtil.GetDeviceIdForAdmob())
				.Build();
			
			this.bannerView.LoadAd(request);      
		}
		else
		{
			this.bannerView.LoadAd(new AdRequest.Builder().Build());
		}
	}
		
	private void RequestInterstitial()
	{
		if (this.interstitial != null)
		{
			this.interstitial.Destroy();
		}
			
		this.interstitial = new InterstitialAd(God.adInterstitialUnitId);

		if(Debug.isDebugBuild)
		{			
			AdRequest request = new AdRequest.Builder()
				.AddTestDevice("SIMULATOR")
				.AddTestDevice(OGUtil.GetDeviceIdForAdmob())
				.Build();
						
			this.interstitial.LoadAd(request);      
		}
		else
		{
			this.interstitial.LoadAd(new AdRequest.Builder().Build());
		}
	}

	//========================================
	// unity ad

	public bool IsRewardedAdReady()
	{
		return Advertisement.IsReady(God.unityAdZoneId);
	}

	public void ShowRewardedAd()
	{
		// An empty zone ID is passed to Unity Ads as null.
		if(string.IsNullOrEmpty(God.unityAdZoneId))
			God.unityAdZoneId = null;
		
		ShowOptions options = new ShowOptions();
		options.resultCallback = OnRewardedAdCompleted;
		Advertisement.Show(God.unityAdZoneId, options);	
	}

	public void OnRewardedAdCompleted(ShowResult result)
	{
		bool isReward = false;

		// Skipped and Failed only log a message. isReward stays false, but the game still restarts
		// below without rewards.
		switch(result)
		{
			case ShowResult.Finished:
				isReward = true;				
				Debug.Log("Video completed. User rewarded ");
				break;

			case ShowResult.Skipped:
				Debug.LogWarning("Video was skipped.");
				break;

			case ShowResult.Failed:
				Debug.LogError("Video failed to show.");
				break;
		}

		God.gm.StartGame(isReward);
	}


}
