/*
 * Sets up level selection from saved progress: the environment scene for the saved level, the star
 * counts, and the visible state of each unlocked entry.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public GameObject[] lockArray;
    void Start()
    {
        Constants.selectedLevel = PlayerPrefs.GetInt("CurrentLevel");

        // Listed levels use environment 2, and every other value, including 0 when nothing is
        // saved, uses environment 1.
        if (Constants.selectedLevel == 3 || Constants.selectedLevel == 7 || Constants.selectedLevel == 10 || Constants.selectedLevel == 13 || Constants.selectedLevel == 16 || Constants.selectedLevel == 17 || Constants.selectedLevel == 18 || Constants.selectedLevel == 20 || Constants.selectedLevel == 21 || Constants.selectedLevel == 22 || Constants.selectedLevel == 23 || Constants.selectedLevel == 24)
        {
            Constants.scenetoload = 2; // 2 for environment 2 
        }
        else
        {
            Constants.scenetoload = 1;
        }

        Constants.starsPerLevel = MyPlayerPrefs.GetIntArray("starsPerLevel", Constants.starsPerLevel);

        // The cap keeps the loop within indices 0 to 24, so lockArray and starsPerLevel need at
        // least 25 entries.
        if (PlayerPrefs.GetInt("UnlockedLevels") > 24)
        {
            PlayerPrefs.SetInt("UnlockedLevels", 24);
        }

        // The bound is inclusive, so a stored 3 covers entries 0 through 3. Child 0 is hidden,
        // children 4 to 6 show for 1, 2 and 3 stars, and child 7 is shown.
        for (int i = 0; i <= PlayerPrefs.GetInt("UnlockedLevels"); i++)
        {
            lockArray[i].transform.GetChild(0).gameObject.SetActive(false);
            if (Constants.starsPerLevel[i] > 0)
            {
                lockArray[i].transform.GetChild(4).gameObject.SetActive(true);
            }
            if (Constants.starsPerLevel[i] > 1)
            {
                lockArray[i].transform.GetChild(5).gameObject.SetActive(true);
            }
            if (Constants.starsPerLevel[i] > 2)
            {
                lockArray[i].transform.GetChild(6).gameObject.SetActive(true);
            }
            lockArray[i].transform.GetChild(7).gameObject.SetActive(true);
        }
       


    }
    void Update()
    {

    }
}
