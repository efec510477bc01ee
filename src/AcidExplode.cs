/*
 * Spawns a short-lived acid splash that Alien3's blast creates several of at once. On Start it
 * picks random timings, shrinks the sprite, then grows it back while fading its color through
 * three chained tweens. It drifts to a random nearby point and calls DestroySelf when the drift
 * ends.
 */
using HedgehogTeam.EasyTouch;
using UnityEngine;

public class AcidExplode : DynamicObject
{
    public float range = 0.5f;

    // Use this for initialization
    void Start()
    {
        float durationTime = Random.Range(0.5f, 1.0f);

        float scale = Random.Range(0.15f, 0.25f);
        transform.localScale *= scale;

        SpriteRenderer sp = GetComponent<SpriteRenderer>();

        // Tweens to Vector3.one whatever the prefab's own scale was, so the starting scale only
        // sets where the growth begins.
        LeanTween.scale(gameObject, Vector3.one, durationTime).setEase(LeanTweenType.easeInSine);

        float durationColorTime = Random.Range(0.15f, 0.25f);

        // The color tweens chain by delay: d long from 0, 0.5d from d, 0.5d from 1.5d, ending at
        // 2d. With d at most 0.25 that is 0.5 s, never after the drift (at least 0.5 s) finishes.
        LeanTween.value(gameObject, OGUtil.HexToColor("FFFFFFFF"), OGUtil.HexToColor("52FF00F0"), durationColorTime)
            .setOnUpdate((Color val) => { sp.color = val; });
        LeanTween.value(gameObject, OGUtil.HexToColor("52FF00F0"), OGUtil.HexToColor("00000080"), 0.5f * durationColorTime)
            .setDelay(1.0f * durationColorTime).setOnUpdate((Color val) => { sp.color = val; });
        LeanTween.value(gameObject, OGUtil.HexToColor("00000080"), OGUtil.HexToColor("00000000"), 0.5f * durationColorTime)
            .setDelay(1.5f * durationColorTime).setOnUpdate((Color val) => { sp.color = val; });


        LeanTween.move(gameObject, gameObject.transform.localPosition + new Vector3(Random.Range(-range, range), Random.Range(-range, range), 0), durationTime)
            .setOnComplete(DestroySelf);
    }
}
