/*
 * Drives the weapon store panel. Init hides the shotgun, flamethrower and machine gun entries and
 * clears their unlock flags, and each Unlock method shows its entry and, for those three, sets the
 * flag. Each equip handler plays a sound, asks the player to switch to a weapon named by a God
 * constant, then closes the panel. Closing sets Time.timeScale back to 1 and deactivates the
 * panel's object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WeaponStore : MonoBehaviour
{	
	public GameObject itemKnife;
	public GameObject itemPistol;
    public GameObject itemShotgun;
    public GameObject itemFlameThrower;
    public GameObject itemMachineGun;

    public bool isShotgunUnlocked;
    public bool isFlameThrowerUnlocked;
    public bool isMachineGunUnlocked;

	/// <summary>
	/// Knife and pistol are always shown after Init, while the other entries follow flags just
	/// reset to false, so they start hidden.
	/// </summary>
	public void Init()
	{
        isShotgunUnlocked = false;
        isFlameThrowerUnlocked = false;
        isMachineGunUnlocked = false;

		itemKnife.SetActive(true);
		itemPistol.SetActive(true);
		itemShotgun.SetActive(isShotgunUnlocked);
        itemFlameThrower.SetActive(isFlameThrowerUnlocked);
        itemMachineGun.SetActive(isMachineGunUnlocked);
	}

    void Close()
    {
        // Restoring the time scale to 1 resumes normal game time whenever the panel closes through
        // any handler.
        Time.timeScale = 1;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Knife and pistol have no unlock flag, so unlocking them only shows the entry.
    /// </summary>
    public void UnlockKnife()
    {
        itemKnife.SetActive(true);
    }

    public void UnlockPistol()
    {
        itemPistol.SetActive(true);
    }

    public void UnlockShotgun()
    {
        itemShotgun.SetActive(true);
        isShotgunUnlocked = true;
    }

    public void UnlockFlameThrower()
    {
        itemFlameThrower.SetActive(true);
        isFlameThrowerUnlocked = true;
    }

    public void UnlockMachineGun()
    {
        itemMachineGun.SetActive(true);
        isMachineGunUnlocked = true;
    }

    public void OnCloseClicked()
    {
        God.audioMgr.PlaySfx(God.gm.sfxClick, "pitch", 1f, "volume", 1f);

        Close();
    }

    /// <summary>
    /// Knife draw plays at a raised pitch of 1.25 and volume 0.75, unlike the other equip sounds.
    /// </summary>
    public void OnKnifeEquipClicked()
    {
        God.audioMgr.PlaySfx(God.gm.sfxKnifeDraw, "pitch", 1.25f, "volume", 0.75f);
        
        God.p1.UpdateWeapon(God.WEP_KNIFE);
        Close();
    }

    public void OnPistolEquipClicked()
    {
        God.audioMgr.PlaySfx(God.gm.sfxReload, "pitch", 1f, "volume", 1f);

        God.p1.UpdateWeapon(God.WEP_PISTOL);
        Close();
    }

    public void OnShotgunEquipClicked()
    {
        God.audioMgr.PlaySfx(God.gm.sfxShotgunReload, "pitch", 1f, "volume", 1f);

        God.p1.UpdateWeapon(God.WEP_SHOTGUN);
        Close();
    }

    public void OnFlameThrowerEquipClicked()
    {
        God.audioMgr.PlaySfx(God.gm.sfxFlameReload, "pitch", 1f, "volume", 1f);

        God.p1.UpdateWeapon(God.WEP_FLAMETHROWER);
        Close();
    }

    public void OnMachineGunEquipClicked()
    {
        God.audioMgr.PlaySfx(God.gm.sfxMachineGunReload, "pitch", 1f, "volume", 1f);

        God.p1.UpdateWeapon(God.WEP_MACHINEGUN);
        Close();
    }
}
