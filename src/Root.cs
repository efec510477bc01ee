/*
 * Fills God's references when it wakes, then initializes the managers in a fixed order at Start.
 */
using UnityEngine;

public class Root : MonoBehaviour
{
	void Awake()
	{
		// The true argument also finds components on inactive children.
		God.gm = GetComponentInChildren<GameManager>(true);
		God.gc = GetComponentInChildren<GameCenter>(true);
		God.pp = GetComponentInChildren<PrefabPool>(true);
		God.nh = GetComponentInChildren<OGNativeHelper>(true);
		God.p1 = GetComponentInChildren<Player>(true);
		God.ds = Singleton<OGDatastore>.Instance;
        God.audioMgr = Singleton<OGAudioMgr>.Instance;
        
		Application.targetFrameRate = 60;
        // vSync is turned off so that the 60 frame target applies.
        QualitySettings.vSyncCount=0;
	}
	
	/// <summary>
	/// Runs after Awake, so every Init can use God's references.
	/// </summary>
	void Start() {
		God.gc.Init();
		God.ds.Init();
		God.nh.Init();
		God.gm.Init();
    }
}
