/*
 * Saves the tutorial mode and the current step in PlayerPrefs and shows only the hint whose index
 * equals the step. Next advances only in tutorial mode and only when the given step matches the
 * saved one, so repeated calls do nothing. End leaves tutorial mode and hides every hint.
 */
using Dalsaza.Helper.Singleton;
using Dalsaza.SpecialData;
using UnityEngine;

/// <summary>
/// The first levels' hints, one step after another; saved, so a tutorial ends once.
/// </summary>
public class TutorialManager : Singleton<TutorialManager>
{
    [Header("-> One hint for each step")]
    public GameObject[] hints;

    public TutorialState state
    {
        get { return (TutorialState)PlayerPrefs.GetInt("TutorialState"); }
        set { PlayerPrefs.SetInt("TutorialState", (int)value); }
    }

    public Tutorial step
    {
        get { return (Tutorial)PlayerPrefs.GetInt("TutorialStep"); }
        set { PlayerPrefs.SetInt("TutorialStep", (int)value); }
    }

    public void Next(Tutorial _step)
    {
        if (state != TutorialState.Tutorial || step != _step)
            return;

        // Finishing step 2 saves 3 and shows hints[3]; a step past the last hint hides them all.
        step = _step + 1;
        ShowHint((int)step);
    }

    public void End()
    {
        state = TutorialState.Special01;
        ShowHint(-1);
    }

    private void ShowHint(int _index)
    {
        for (int i = 0; i < hints.Length; i++)
            hints[i].SetActive(i == _index);
    }
}
