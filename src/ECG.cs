/*
 * Draws a heart-monitor trace: Init resets healthRate and restarts DrawECG, which loops forever,
 * moving a dot through path and leaving an ECGDot at each step. CheckECG maps the player's life to
 * a label, a panel colour and healthRate, which scales the trace height. With life 3 the rate is
 * 0.45, so a point with y 10 is drawn at 4.5, and death flattens the trace to zero.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ECG : MonoBehaviour {
	public GameObject dot;
	public GameObject panel;
	public Text statusText;
	public Vector3[] path;
	float healthRate;
	public void Init() {
		healthRate = 1f;
		StopAllCoroutines();
		StartCoroutine(DrawECG());
	}
	public void CheckECG() {
		if(God.p1.life <= 0) {
			statusText.text = "DEAD";
			healthRate = 0f;
			panel.GetComponent<Image>().color = OGUtil.HexToColor("CE1F1FFF");
		}
		else if(God.p1.life <= 2) {
			statusText.text = "DANGER";
			healthRate = 0.15f;
			panel.GetComponent<Image>().color = OGUtil.HexToColor("C8663AFF");
		}
		else if(God.p1.life <= 3) {
			statusText.text = "WEAK";
			healthRate = 0.45f;
			panel.GetComponent<Image>().color = OGUtil.HexToColor("C8AC3AFF");
		}
		else {
			statusText.text = "HEALTHY";
			healthRate = 1f;
			panel.GetComponent<Image>().color = OGUtil.HexToColor("9DC83BFF");
		}
	}
	IEnumerator DrawECG() {
		while(true) {
			float time = 0.1f;
			// path must hold at least one point, because path[0] is read before every pass.
			dot.transform.localPosition = path[0];
			for(int i = 0; i < path.Length; ++i) {
				ECGDot ecgDot = Instantiate(God.pp.ecgDot).GetComponent<ECGDot>();
				ecgDot.transform.SetParent(panel.transform, false);
				ecgDot.transform.position = dot.transform.position;
				LeanTween.moveLocal(dot.gameObject, new Vector3(path[i].x, healthRate * path[i].y, path[i].z), time);
				yield return new WaitForSeconds(time);
			}
			yield return new WaitForSeconds(0.5f);
		}
	}
}
