/*
 * Tutorial pager that shows one object from steps at a time. Init starts at the first, Prev and
 * Next move between steps, and Next past the last hides the whole panel.
 */
using UnityEngine;

public class HowToPlay : MonoBehaviour
{
    //===============================================

    public GameObject[] steps;
    private int stepIdx;

	//=====================================================

    public void Init()
    {
        stepIdx = 0;
        foreach (GameObject g in steps)
        {
            g.SetActive(false);
        }        

        // Requires at least one entry in steps.
        steps[stepIdx].SetActive(true);
    }

    //=====================================================

    public void OnNextClicked()
    {
        God.audioMgr.PlaySfx(God.gm.sfxClick, "pitch", 1f, "volume", 1f);

        stepIdx++;
        if(stepIdx >= steps.Length)
        {
            // The index is clamped to the last step, so with 3 steps it stays at 2 while the panel
            // is hidden.
            stepIdx = steps.Length-1;
            gameObject.SetActive(false);
        }
        else
        {
            foreach (GameObject g in steps)
            {
                g.SetActive(false);
            }        
        
            steps[stepIdx].SetActive(true);
        }
    }

    //=====================================================

    public void OnPrevClicked()
    {
        God.audioMgr.PlaySfx(God.gm.sfxClick, "pitch", 1f, "volume", 1f);
        
        stepIdx--;
        // The index is clamped at 0, so Prev on the first step just shows it again.
        if(stepIdx <= 0)
        {
            stepIdx = 0;
        }

        foreach (GameObject g in steps)
        {
            g.SetActive(false);
        }        
        
        steps[stepIdx].SetActive(true);
    }
}
