/*
 * Drives the power-up selection panel. Each power-up has an item object, shown once it is
 * unlocked, and a matching flag that Power reads. Init clears the flags and hides every item
 * except None. Each equip button plays a sound, passes its power-up name to the player and closes
 * the panel, which also restores the time scale.
 */
using UnityEngine;

public class PowerUpStore : MonoBehaviour {

	public GameObject itemNone;
	public GameObject itemScatter;
    public GameObject itemPierce;
    public GameObject itemAmmo;
    public GameObject itemFreeze;
    
    public bool isPierceUnlocked=false;
    public bool isScatterUnlocked=false;
    public bool isAmmoUnlocked=false;
    public bool isFreezeUnlocked=false;

	/// <summary>
	/// The SetActive calls read the flags just cleared, so all four items end up hidden and only
	/// None stays available.
	/// </summary>
	public void Init() {
		isPierceUnlocked=false;
        isScatterUnlocked=false;
        isAmmoUnlocked=false;
        isFreezeUnlocked=false;
        
		itemNone.SetActive(true);
		itemPierce.SetActive(isPierceUnlocked);
        itemScatter.SetActive(isScatterUnlocked);
        itemAmmo.SetActive(isAmmoUnlocked);
        itemFreeze.SetActive(isFreezeUnlocked);
    }

    /// <summary>
    /// Every button path ends here, so game speed returns to 1 however the panel is left.
    /// </summary>
    void Close() {
        Time.timeScale = 1;
        gameObject.SetActive(false);
	}

	/// <summary>
	/// None has no flag, so this only shows its item.
	/// </summary>
	public void UnlockNone() {
		itemNone.SetActive(true);
	}

    /// <summary>
    /// The flag and the item are set together; Power checks the flag to avoid unlocking the same
    /// power-up twice.
    /// </summary>
    public void UnlockScatter() {

        itemScatter.SetActive(true);
        isScatterUnlocked=true;
    }

    public void UnlockPierce() {

        itemPierce.SetActive(true);
        isPierceUnlocked=true;
    }

    public void UnlockAmmo() {

        itemAmmo.SetActive(true);
        isAmmoUnlocked=true;
    }

    public void UnlockFreeze() {

        itemFreeze.SetActive(true);
        isFreezeUnlocked=true;
    }

    public void OnCloseClicked() {
        God.audioMgr.PlaySfx(God.gm.sfxClick,"pitch",1f,"volume",1f);
        Close();
    }

    public void OnNoneEquipClicked() {
        God.audioMgr.PlaySfx(God.gm.sfxPowerUp,"pitch",1f,"volume",0.8f);
        God.p1.UpdatePowerUp(God.POW_NONE);
        Close();
    }

	public void OnScatterEquipClicked() {
        God.audioMgr.PlaySfx(God.gm.sfxPowerUp,"pitch",1f,"volume",0.8f);
        God.p1.UpdatePowerUp(God.POW_SCATTER);
        Close();
	}

    public void OnPierceEquipClicked() {
        God.audioMgr.PlaySfx(God.gm.sfxPowerUp,"pitch",1f,"volume",0.8f);
        God.p1.UpdatePowerUp(God.POW_PIERCE);
        Close();
	}

    public void OnAmmoEquipClicked() {
        God.audioMgr.PlaySfx(God.gm.sfxPowerUp,"pitch",1f,"volume",0.8f);
        God.p1.UpdatePowerUp(God.POW_AMMO);
        Close();
	}

    public void OnFreezeEquipClicked() {
        God.audioMgr.PlaySfx(God.gm.sfxPowerUp,"pitch",1f,"volume",0.8f);
        God.p1.UpdatePowerUp(God.POW_FREEZE);
        Close();
	}
}
