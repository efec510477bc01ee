using UnityEngine;
using UnityEngine.UI;

public class ResultScene : BaseScene
{
	/// <summary>
	/// What a finished rewarded ad grants the next game: extra bullets, one weapon and one power-up.
	/// </summary>
	private const int REWARD_AMMO = 20;
	private const int REWARD_WEAPON = 1;
	private const int REWARD_POWERUP = 1;

	public Text scoreText;
	public Text bestText;
	public GameObject newHighMark;
	public GameObject adButton;

	//=====================================================

	/// <summary>
	/// Runs before GameFinish saves the new best, so the best shown is the larger of the two.
	/// </summary>
	public void ShowScore(int score, bool isNewHigh)
	{
		scoreText.text = score.ToString();
		bestText.text = Mathf.Max(God.ds.GameDb.highscore, score).ToString();
		newHighMark.SetActive(isNewHigh);
		adButton.SetActive(God.gm.IsRewardedAdReady());

		God.gc.ReportScore(score);
	}

	//=====================================================

	public void OnRetryClicked()
	{
		God.audioMgr.PlaySfx(God.gm.sfxClick, "pitch", 1f, "volume", 1f);

		Close();
		God.gm.StartGame();
	}

	public void OnHomeClicked()
	{
		God.audioMgr.PlaySfx(God.gm.sfxClick, "pitch", 1f, "volume", 1f);

		God.gm.GoHome();
	}

	/// <summary>
	/// GameManager restarts the game when the ad ends, with the rewards only if it finished.
	/// </summary>
	public void OnAdClicked()
	{
		God.audioMgr.PlaySfx(God.gm.sfxClick, "pitch", 1f, "volume", 1f);

		God.gm.rewardAmmo = REWARD_AMMO;
		God.gm.rewardWeapon = REWARD_WEAPON;
		God.gm.rewardPowerUp = REWARD_POWERUP;

		Close();
		God.gm.ShowRewardedAd();
	}
}
