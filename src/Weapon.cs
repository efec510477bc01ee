/*
 * Base component holding the muzzle effect and spawn point; virtual methods left unoverridden,
 * like Cease on Pistol and Shotgun, do nothing.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{
    public GunFire gunFire;
    public GameObject firePoint;

    public virtual void Init()
    {

    }

    public virtual void Fire()
    {

    }

    public virtual void Reload()
    {

    }

    public virtual void Cease()
    {

    }
}
