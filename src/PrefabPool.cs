/*
 * Holds prefab references for enemies, effects, bullets and pickups in public fields. Other code
 * reaches them through God.pp once Root has found this component; it has no behavior of its own.
 */
using UnityEngine;

public class PrefabPool : MonoBehaviour {

	public GameObject alien1;
	public GameObject alien2;
    public GameObject alien3;
    public GameObject alien4;
    public GameObject alien5;
    public GameObject alien6;
    public GameObject dust;
    public GameObject bullet;
    public GameObject freezeBullet;
    public GameObject freezeFlame;
    public GameObject alienBullet;
    public GameObject alienSmoke;
    public GameObject flame;
    public GameObject blood;
    public GameObject alienBlood;
    public GameObject alienPiece;
    public GameObject acidExplode;
    public GameObject ecgDot;
    public GameObject radarPoint;
    public GameObject firstAidKit;
    public GameObject ammo;
    public GameObject gears;
    public GameObject power;
}
