// Stand-in for the game's bridge to the phone's own native code, which these machines lack:
// Init only.
using UnityEngine;

public class OGNativeHelper : MonoBehaviour
{
    public void Init()
    {
        Debug.Log("OGNativeHelper: no native code on this machine");
    }
}
