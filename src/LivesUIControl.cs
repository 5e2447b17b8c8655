/*
 * Shows lives as icons: each slot's first child is switched on for a remaining life and off
 * otherwise, filled from index 0 upward.
 */
using UnityEngine;

public class LivesUIControl : MonoBehaviour
{
    public const int MAX_LIVES = 5;

    public Transform[] livesTransforms = new Transform[MAX_LIVES];

    public void ResetLives()
    {
        for (int i = 0; i < livesTransforms.Length; i++)
        {
            livesTransforms[i].GetChild(0).gameObject.SetActive(true);
        }
    }

    public void SetLives(int lives)
    {
        if (lives >= MAX_LIVES)
        {
            ResetLives();
            return;
        }

        // index ends as the number of slots to switch off, counted from the end. With 2 lives,
        // slots 0 and 1 are shown, index is 3, and slots 4, 3 and 2 are hidden; with 0 or fewer
        // lives all five are hidden.
        int index = MAX_LIVES;
        for (int i = 0; i < lives; i++)
        {
            livesTransforms[i].GetChild(0).gameObject.SetActive(true);
            index = MAX_LIVES - 1 - i;
        }

        for (int j = 0; j < index; j++)
        {
            livesTransforms[MAX_LIVES - 1 - j].GetChild(0).gameObject.SetActive(false);
        }
    }
}
