/*
 * Holds global state in static fields: references to the core managers and the player, plus app
 * and ad identifiers, weapon and power-up name strings, and the points per kill. Root fills in the
 * references when it wakes. Power and PowerUpStore pass the power-up names to UnlockPowerUp and
 * UpdatePowerUp.
 */
using UnityEngine;

public static class God
{	
	/// <summary>
	/// Null until Root.Awake has run; ds and audioMgr come from singletons rather than from the
	/// scene.
	/// </summary>
	public static Player p1;
	public static GameManager gm;
	public static OGDatastore ds;
	public static GameCenter gc;
	public static PrefabPool pp;
	public static OGNativeHelper nh;
    public static OGAudioMgr audioMgr;

	public static string appId					= "YOUR_APP_ID";
    public static string packageName			= "walkalone";

	public static string adBannerUnitId			= "YOUR_AD_BANNER_UNIT_ID";
	public static string adInterstitialUnitId	= "YOUR_AD_INTERSTITIAL_UNIT_ID";

	public static string unityAdZoneId 			= "rewardedVideo";
	
	public static string WEP_KNIFE		= "Knife";
	public static string WEP_PISTOL		= "Pistol";
	public static string WEP_SHOTGUN	= "Shotgun";
	public static string WEP_FLAMETHROWER	= "FlameThrower";
	public static string WEP_MACHINEGUN	= "MachineGun";
	
	public static string POW_NONE	= "None";
	public static string POW_SCATTER	= "Scatter";
	public static string POW_PIERCE	= "Pierce";
	public static string POW_AMMO	= "Ammo";
	public static string POW_FREEZE	= "Freeze";
	
	public static int PTS_PER_KILL = 5;
}
