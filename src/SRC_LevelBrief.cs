/*
 * Sets the title key from the selected chapter and this level, so chapter 2, level 3 ends in 23;
 * the brief key is fixed.
 */
using UnityEngine;

public class SRC_LevelBrief : MonoBehaviour
{
    public int levelName;
    public UILocalize Title;
    public UILocalize Brief;

    public void OnPress()
    {
        int chaper = SRC_LevelSectionLoadLevel.selectedChapter;

        Title.key = "LevelSelection_Box_Briefing_" + chaper + levelName;
        Title.Localize();

        Brief.key = "Endless_03";
        Brief.Localize();
    }
}
