/*
 * Animates a power-up pickup into place. When the player touches it, the pickup unlocks one
 * power-up in the game scene's store and then removes itself. A random pick among four falls back
 * to the first still-locked power-up, in the order pierce, scatter, ammo, freeze. Every check
 * reads the store's flags through the GameScene that is a child of God.gm.
 */
using UnityEngine;

public class Power : DynamicObject {
	
	public GameObject sign;
	
	// Use this for initialization
	void Start () {
		
		//Tween Start
		transform.localScale=Vector3.zero;
		// Spins a random 180 to 720 degrees over one second, while growing from zero to 1.2 scale
		// and settling back to 1 after half a second.
		LeanTween.rotateAround(gameObject,Vector3.back,Random.Range(180f,720f),1f).setEase(LeanTweenType.easeOutSine);
		LeanTween.scale(gameObject,Vector3.one*1.2f,0.5f).setEase(LeanTweenType.easeOutSine);
		LeanTween.scale(gameObject,Vector3.one,0.5f).setDelay(0.5f).setEase(LeanTweenType.easeInSine);
		// Drifts up to half a unit on each axis from the spawn point over the same second.
		LeanTween.moveLocalX(gameObject,transform.localPosition.x+Random.Range(-0.5f,0.5f),1f);
		LeanTween.moveLocalY(gameObject,transform.localPosition.y+Random.Range(-0.5f,0.5f),1f);
		// Pulses the sign to half opacity and back forever, so the loop must be cancelled before
		// removal.
		LeanTween.alpha(sign.gameObject,0.5f,1f).setLoopPingPong(-1).setEase(LeanTweenType.easeInOutSine);
		// The pickup is removed at spawn once pierce, scatter, ammo and freeze are all unlocked.
		if(God.gm.GetComponentInChildren<GameScene>().powerUpStore.isPierceUnlocked && God.gm.GetComponentInChildren<GameScene>().powerUpStore.isScatterUnlocked && God.gm.GetComponentInChildren<GameScene>().powerUpStore.isAmmoUnlocked && God.gm.GetComponentInChildren<GameScene>().powerUpStore.isFreezeUnlocked){
			PowerDestroy();
		}
		//Tween End
	}
	
	/// <summary>
	/// Stops the endless sign pulse, then removes the pickup.
	/// </summary>
	void PowerDestroy(){
		LeanTween.cancel(sign.gameObject);
		DestroySelf();
	}
	
	void OnTriggerEnter2D(Collider2D coll){
		
		if(coll.gameObject.GetComponent<Player>()!=null){
			
			God.audioMgr.PlaySfx(God.gm.sfxPowerGet,"pitch",1f,"volume",1f);
			
			// The int overload of Random.Range excludes 100000, so values run from 0 to 99999 and
			// the remainder is 0 to 3; for example, 73 % 4 gives 1, the scatter branch.
			int ranNumber=Random.Range(0,100000)%4;
			if(ranNumber==0){
				if(God.gm.GetComponentInChildren<GameScene>().powerUpStore.isPierceUnlocked){
					// The rolled power-up is already owned, so the next locked one is given
					// instead.
					SerialUnlock();
				}else{
					God.gm.GetComponentInChildren<GameScene>().UnlockPowerUp(God.POW_PIERCE);
				}
			}else if(ranNumber==1){
				if(God.gm.GetComponentInChildren<GameScene>().powerUpStore.isScatterUnlocked){
					SerialUnlock();
				}else{
					God.gm.GetComponentInChildren<GameScene>().UnlockPowerUp(God.POW_SCATTER);
				}
			}else if(ranNumber==2){
				if(God.gm.GetComponentInChildren<GameScene>().powerUpStore.isAmmoUnlocked){
					SerialUnlock();
				}else{
					God.gm.GetComponentInChildren<GameScene>().UnlockPowerUp(God.POW_AMMO);
				}
			}else if(ranNumber==3){
				if(God.gm.GetComponentInChildren<GameScene>().powerUpStore.isFreezeUnlocked){
					SerialUnlock();
				}else{
					God.gm.GetComponentInChildren<GameScene>().UnlockPowerUp(God.POW_FREEZE);
				}
			}
			
			// Runs on every player touch, even when all four were unlocked since spawn and nothing
			// new was given.
			PowerDestroy();
		}
	}
	
	/// <summary>
	/// Does nothing once all four flags are set.
	/// </summary>
	void SerialUnlock(){
		if(!God.gm.GetComponentInChildren<GameScene>().powerUpStore.isPierceUnlocked){
			God.gm.GetComponentInChildren<GameScene>().UnlockPowerUp(God.POW_PIERCE);
		}else if(!God.gm.GetComponentInChildren<GameScene>().powerUpStore.isScatterUnlocked){
			God.gm.GetComponentInChildren<GameScene>().UnlockPowerUp(God.POW_SCATTER);
		}else if(!God.gm.GetComponentInChildren<GameScene>().powerUpStore.isAmmoUnlocked){
			God.gm.GetComponentInChildren<GameScene>().UnlockPowerUp(God.POW_AMMO);
		}else if(!God.gm.GetComponentInChildren<GameScene>().powerUpStore.isFreezeUnlocked){
			God.gm.GetComponentInChildren<GameScene>().UnlockPowerUp(God.POW_FREEZE);
		}
	}
}
