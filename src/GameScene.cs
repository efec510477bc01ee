using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The play screen: HUD, heart monitor, radar and the two stores. Every DynamicObject joins
/// dynamicBag.
/// </summary>
public class GameScene : BaseScene
{
	private const int ALIEN_COUNT = 8;
	private const int DUST_COUNT = 20;
	/// <summary>
	/// Aliens further than 8 and dust further than 5 from the player are replaced, so both are
	/// placed inside those ranges.
	/// </summary>
	private const float ALIEN_MAX_DISTANCE = 7.5f;
	private const float DUST_MAX_DISTANCE = 4.5f;
	/// <summary>
	/// A radar point lives two seconds, so each sweep replaces the last.
	/// </summary>
	private const float RADAR_INTERVAL = 2f;
	private const float RADAR_SCALE = 10f;
	private const float FLASH_TIME = 0.5f;

	public GameObject dynamicBag;
	public ECG ecg;
	public WeaponStore weaponStore;
	public PowerUpStore powerUpStore;

	public Image gunImage;
	public Image powerUpImage;
	public Image flashImage;
	public Text powerUpText;
	public Text scoreText;
	public Text bulletText;
	public Text infoText;
	public GameObject radarPanel;

	public Sprite knifeIcon;
	public Sprite pistolIcon;
	public Sprite shotgunIcon;
	public Sprite flameThrowerIcon;
	public Sprite machineGunIcon;

	public Sprite noneIcon;
	public Sprite scatterIcon;
	public Sprite pierceIcon;
	public Sprite ammoIcon;
	public Sprite freezeIcon;

	/// <summary>
	/// Counts ShowInfo calls, so only the hide of the latest one clears the text.
	/// </summary>
	private int infoCount;

	//=====================================================

	public void Play(int moreAmmo, int weapons, int powerUps)
	{
		foreach(DynamicObject d in dynamicBag.GetComponentsInChildren<DynamicObject>(true))
		{
			Destroy(d.gameObject);
		}

		weaponStore.Init();
		powerUpStore.Init();

		God.p1.Init(moreAmmo);

		// Rewards unlock the first still-locked ones in a fixed order.
		for(int i = 0; i < weapons; ++i)
		{
			if(!weaponStore.isShotgunUnlocked)
				UnlockWeapon(God.WEP_SHOTGUN);
			else if(!weaponStore.isFlameThrowerUnlocked)
				UnlockWeapon(God.WEP_FLAMETHROWER);
			else if(!weaponStore.isMachineGunUnlocked)
				UnlockWeapon(God.WEP_MACHINEGUN);
		}

		for(int i = 0; i < powerUps; ++i)
		{
			if(!powerUpStore.isScatterUnlocked)
				UnlockPowerUp(God.POW_SCATTER);
			else if(!powerUpStore.isPierceUnlocked)
				UnlockPowerUp(God.POW_PIERCE);
			else if(!powerUpStore.isAmmoUnlocked)
				UnlockPowerUp(God.POW_AMMO);
			else if(!powerUpStore.isFreezeUnlocked)
				UnlockPowerUp(God.POW_FREEZE);
		}

		ecg.Init();
		ecg.CheckECG();

		UpdateScore(0);
		UpdateBullet();

		for(int i = 0; i < ALIEN_COUNT; ++i)
		{
			GenerateAlien();
		}

		for(int i = 0; i < DUST_COUNT; ++i)
		{
			GenerateDust();
		}

		StartCoroutine(Radar());
	}

	public void Stop()
	{
		God.p1.StopAll();
		StopAllCoroutines();
		ecg.StopAllCoroutines();

		foreach(Alien alien in dynamicBag.GetComponentsInChildren<Alien>())
		{
			alien.Explode();
		}

		weaponStore.gameObject.SetActive(false);
		powerUpStore.gameObject.SetActive(false);
	}

	/// <summary>
	/// Places the alien just outside its own alert range, so it doesn't notice the player at once.
	/// </summary>
	public void GenerateAlien()
	{
		GameObject[] kinds = { God.pp.alien1, God.pp.alien2, God.pp.alien3, God.pp.alien4, God.pp.alien5, God.pp.alien6 };
		GameObject kind = kinds[Random.Range(0, kinds.Length)];

		float angle = Random.Range(0f, 360f);
		float distance = Random.Range(kind.GetComponent<Alien>().alertRange, ALIEN_MAX_DISTANCE);

		GameObject alien = Instantiate(kind);
		alien.transform.position = God.p1.transform.position + Quaternion.AngleAxis(angle, Vector3.back) * new Vector3(0, distance, 0);
	}

	public void GenerateDust()
	{
		float angle = Random.Range(0f, 360f);
		float distance = Random.Range(0f, DUST_MAX_DISTANCE);

		GameObject dust = Instantiate(God.pp.dust);
		dust.transform.position = God.p1.transform.position + Quaternion.AngleAxis(angle, Vector3.back) * new Vector3(0, distance, 0);
	}

	/// <summary>
	/// One point per alien, placed by its offset from the player and turned so that up on the
	/// panel is where the player faces.
	/// </summary>
	IEnumerator Radar()
	{
		while(true)
		{
			foreach(Alien alien in dynamicBag.GetComponentsInChildren<Alien>())
			{
				GameObject point = Instantiate(God.pp.radarPoint);
				point.transform.SetParent(radarPanel.transform, false);
				point.transform.localPosition = Quaternion.AngleAxis(God.p1.transform.rotation.eulerAngles.z, Vector3.back)
					* (alien.transform.position - God.p1.transform.position) * RADAR_SCALE;
			}
			yield return new WaitForSeconds(RADAR_INTERVAL);
		}
	}

	//=====================================================

	public void ShowInfo(string text, float time)
	{
		infoCount++;
		infoText.text = text;
		StartCoroutine(HideInfo(infoCount, time));
	}

	IEnumerator HideInfo(int count, float time)
	{
		yield return new WaitForSeconds(time);
		if(count == infoCount)
		{
			infoText.text = "";
		}
	}

	public void UpdateScore(int score)
	{
		scoreText.text = score.ToString();
	}

	public void UpdateBullet()
	{
		bulletText.text = God.p1.bulletCount.ToString();
	}

	public void AddBullet(int n)
	{
		God.p1.Reload(n);
		UpdateBullet();
	}

	public void Recover(int n)
	{
		God.p1.Recover(n);
		ecg.CheckECG();
	}

	public void RecoverEffect()
	{
		Flash(new Color(0f, 1f, 0f, 0.5f));
	}

	public void DamageEffect()
	{
		Flash(new Color(1f, 0f, 0f, 0.5f));
	}

	void Flash(Color color)
	{
		LeanTween.cancel(flashImage.gameObject);
		flashImage.color = color;
		LeanTween.alpha(flashImage.GetComponent<RectTransform>(), 0f, FLASH_TIME);
	}

	public void UnlockWeapon(string name)
	{
		if(name == God.WEP_SHOTGUN)
		{
			weaponStore.UnlockShotgun();
			ShowInfo("Shotgun Unlocked", 3f);
		}
		else if(name == God.WEP_FLAMETHROWER)
		{
			weaponStore.UnlockFlameThrower();
			ShowInfo("Flamethrower Unlocked", 3f);
		}
		else if(name == God.WEP_MACHINEGUN)
		{
			weaponStore.UnlockMachineGun();
			ShowInfo("Machine Gun Unlocked", 3f);
		}
	}

	public void UnlockPowerUp(string name)
	{
		if(name == God.POW_SCATTER)
		{
			powerUpStore.UnlockScatter();
			ShowInfo("Multi-Fire Unlocked", 3f);
		}
		else if(name == God.POW_PIERCE)
		{
			powerUpStore.UnlockPierce();
			ShowInfo("Pierce Unlocked", 3f);
		}
		else if(name == God.POW_AMMO)
		{
			powerUpStore.UnlockAmmo();
			ShowInfo("Ammo Saver Unlocked", 3f);
		}
		else if(name == God.POW_FREEZE)
		{
			powerUpStore.UnlockFreeze();
			ShowInfo("Freeze Unlocked", 3f);
		}
	}

	//=====================================================

	public void OnFireClicked()
	{
		God.p1.Fire();
	}

	public void OnWalkPressed()
	{
		God.p1.Walk(true);
	}

	public void OnWalkReleased()
	{
		God.p1.Walk(false);
	}

	public void OnTurnDragged(float deg)
	{
		God.p1.Turn(deg);
	}

	/// <summary>
	/// Opening a store pauses play; the store's Close sets the time scale back.
	/// </summary>
	public void OnWeaponClicked()
	{
		God.audioMgr.PlaySfx(God.gm.sfxClick, "pitch", 1f, "volume", 1f);

		weaponStore.gameObject.SetActive(true);
		Time.timeScale = 0;
	}

	public void OnPowerUpClicked()
	{
		God.audioMgr.PlaySfx(God.gm.sfxClick, "pitch", 1f, "volume", 1f);

		powerUpStore.gameObject.SetActive(true);
		Time.timeScale = 0;
	}
}
