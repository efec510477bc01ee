using System.Collections;
using UnityEngine;

public class Knife : Weapon
{
	/// <summary>
	/// The blade swings out for SWING_TIME and back for as long, so the cool-down ends with the
	/// swing.
	/// </summary>
	private const float SWING_TIME = 0.1f;
	private const float SWING_ANGLE = 60f;
	private const float COOL_DOWN = 2 * SWING_TIME;

	private bool isReadyForSwing = true;

	public override void Init()
	{
		StopAllCoroutines();
		isReadyForSwing = true;
		GetComponentInChildren<KnifePeak>(true).GetComponent<Collider2D>().enabled = false;
	}

	public override void Reload()
	{
		StopAllCoroutines();
		isReadyForSwing = true;
		GetComponentInChildren<KnifePeak>(true).GetComponent<Collider2D>().enabled = false;
	}

	IEnumerator SwingCD()
	{
		yield return new WaitForSeconds(COOL_DOWN);
		GetComponentInChildren<KnifePeak>(true).GetComponent<Collider2D>().enabled = false;
		isReadyForSwing = true;
	}

	/// <summary>
	/// The knife spends no bullets. Its peak's collider is on only during the swing, so the peak
	/// slices what it meets then.
	/// </summary>
	public override void Fire()
	{
		if(isReadyForSwing == false) return;

		God.audioMgr.PlaySfx(God.gm.sfxKnifeSwing, "pitch", Random.Range(0.9f, 1.1f), "volume", 1f);

		GetComponentInChildren<KnifePeak>(true).GetComponent<Collider2D>().enabled = true;
		LeanTween.rotateLocal(gameObject, new Vector3(0, 0, SWING_ANGLE), SWING_TIME).setLoopPingPong(1);

		isReadyForSwing = false;
		StartCoroutine(SwingCD());
	}
}
