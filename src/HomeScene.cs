/*
 * Runs the home screen. Open fills in the best score and the sound and music switches from the
 * saved game data. Each handler plays a click, then starts the game, shows the tutorial or
 * leaderboard, or flips a switch and saves it.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomeScene : BaseScene
{
	public Text bestText;
	public Text soundText;
	public Text musicText;
	public HowToPlay howToPlay;

	//=====================================================

	/// <summary>
	/// The tutorial opens by itself only on the very first start, and is remembered as read.
	/// </summary>
	public override void Open()
	{
		base.Open();

		bestText.text = God.ds.GameDb.highscore.ToString();
		soundText.text = God.ds.GameDb.soundEnabled ? "ON" : "OFF";
		musicText.text = God.ds.GameDb.musicEnabled ? "ON" : "OFF";

		if(!God.ds.GameDb.isReadHelp)
		{
			howToPlay.gameObject.SetActive(true);
			howToPlay.Init();

			God.ds.GameDb.isReadHelp = true;
			God.ds.SaveGameDbToDisk();
		}
	}

	//=====================================================

	public void OnStartClicked()
	{
		God.audioMgr.PlaySfx(God.gm.sfxClick, "pitch", 1f, "volume", 1f);

		// The home screen closes before the game starts.
		Close();
		God.gm.StartGame();
	}

	public void OnHelpClicked()
	{
		God.audioMgr.PlaySfx(God.gm.sfxClick, "pitch", 1f, "volume", 1f);

		howToPlay.gameObject.SetActive(true);
		howToPlay.Init();
	}

	public void OnLeaderboardClicked()
	{
		God.audioMgr.PlaySfx(God.gm.sfxClick, "pitch", 1f, "volume", 1f);

		God.gc.ShowLeaderBoard();
	}

	public void OnSoundClicked()
	{
		God.audioMgr.PlaySfx(God.gm.sfxClick, "pitch", 1f, "volume", 1f);

		// The flag is flipped, shown and saved at once. Since PlaySfx checks it, the click plays
		// before turning sound off but not before turning it on.
		God.ds.GameDb.soundEnabled = !God.ds.GameDb.soundEnabled;
		soundText.text = God.ds.GameDb.soundEnabled ? "ON" : "OFF";
		God.ds.SaveGameDbToDisk();
	}

	public void OnMusicClicked()
	{
		God.audioMgr.PlaySfx(God.gm.sfxClick, "pitch", 1f, "volume", 1f);

		God.ds.GameDb.musicEnabled = !God.ds.GameDb.musicEnabled;
		// The music starts or stops right away rather than waiting for the next screen.
		if(God.ds.GameDb.musicEnabled)
			God.gm.PlayBGM();
		else
			God.gm.StopBGM();

		musicText.text = God.ds.GameDb.musicEnabled ? "ON" : "OFF";
		God.ds.SaveGameDbToDisk();
	}
}
