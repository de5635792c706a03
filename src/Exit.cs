/*
 * Escape toggles an exit confirmation panel and shows an interstitial ad each time it opens, while
 * Exit_Yes quits and Exit_No hides the panel.
 */
using UnityEngine;

public class Exit : MonoBehaviour
{
    public GameObject ExitPanel;
    public bool Exit_check, SoundCheck;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Exit_Panel();
        }
    }
    public void Exit_Yes()
    {
        Application.Quit();
    }
    public void Exit_No()
    {
        ExitPanel.SetActive(false);
        // Resetting the flag keeps it matched to the panel, so the next Escape opens the panel
        // again instead of hiding an already hidden one.
        Exit_check = false;
    }
    public void Exit_Panel()
    {
        if (!Exit_check)
        {
            AdCalls.instance.UnityInterstitial();
            ExitPanel.SetActive(true);
            Exit_check = true;
        }
        else
        {
            ExitPanel.SetActive(false);
            Exit_check = false;
        }
    }
}
