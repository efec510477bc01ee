/*
 * Knife tip hit: any Alien it touches is sliced. With the freeze power-up it is frozen instead on
 * an even roll, which is half the time.
 */
using UnityEngine;

public class KnifePeak : MonoBehaviour
{

	//=====================================================

	void OnTriggerEnter2D(Collider2D coll) 
	{
		Alien alien = coll.gameObject.GetComponent<Alien>();
		if (null != alien) 
		{
			if(God.p1.curPowerUp == God.POW_FREEZE && Random.Range(0, 100000) % 2 == 0)
			{		
				alien.BeenFreeze();
			}
			else
			{
				alien.BeenSliced();
			}
		}
	}

}
