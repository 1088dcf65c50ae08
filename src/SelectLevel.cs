/*
 * Reacts to selection of a level button: when its stage is unlocked, it shows the stage number and
 * rank medal in shared widgets, stores the stage as the current one and asks the level panel's
 * cursor to highlight this button.
 */
using UnityEngine;

public class SelectLevel : MonoBehaviour
{
    private int mNo;
    private GameObject mLabelSelectedLevel;
    private GameObject mSpriteSelectedRank;
    private SelectLevelCursor mSelectLevelCursor;
	// Use this for initialization
	void Start ()
	{
	    mLabelSelectedLevel = GameObject.Find("LabelSelectedLevel");
	    mSpriteSelectedRank = GameObject.Find("SpriteRanking");

        string[] split = gameObject.name.Split('_');
        // The number comes from the object name: a name such as "Btn_Level4" splits to "Level4",
        // which parses to 4.
        mNo = int.Parse(split[1].Replace("Level", string.Empty));

	    mSelectLevelCursor = GameObject.Find("PanelLevels").GetComponent<SelectLevelCursor>();
	}

    private void OnSelect(bool selected)
    {
        if (selected && GameData.IsStageUnlocked(mNo))
        {
            // Shown one-based with two digits, so index 4 displays as "05".
            mLabelSelectedLevel.GetComponent<UILabel>().text = string.Format("{0:D2}", mNo + 1);
            
            int stageRank = GameData.GetStageRank(mNo);

            // Ranks 0 to 3 hide the medal or pick bronze, silver or gold; any other value leaves
            // the sprite as it was.
            switch (stageRank)
            {
                case 0:
                    mSpriteSelectedRank.GetComponent<UISprite>().enabled = false;
                    break;
                case 1:
                    mSpriteSelectedRank.GetComponent<UISprite>().enabled = true;
                    mSpriteSelectedRank.GetComponent<UISprite>().spriteName = "ranking_bronze";
                    break;
                case 2:
                    mSpriteSelectedRank.GetComponent<UISprite>().enabled = true;
                    mSpriteSelectedRank.GetComponent<UISprite>().spriteName = "ranking_silver";
                    break;
                case 3:
                    mSpriteSelectedRank.GetComponent<UISprite>().enabled = true;
                    mSpriteSelectedRank.GetComponent<UISprite>().spriteName = "ranking_gold";
                    break;
            }

            GameSystem.StageNo = mNo;
            mSelectLevelCursor.SendMessage("ChangeSelected", gameObject);
        }
    }
}
