/*
 * Keeps one level button highlighted in the level panel. Start draws the serialized initial choice
 * at full opacity with its selected-seat renderers on. ChangeSelected, reached by message from the
 * buttons, brightens the new button, dims the old one to 75% alpha with its selected-seat sprite
 * fully transparent, and then records the new one as current.
 */
using UnityEngine;

public class SelectLevelCursor : MonoBehaviour
{
    private GameObject mSelectedLevelPrev = null;

    /// <summary>
    /// Must be assigned in the Inspector; it is the button highlighted at start and is then
    /// replaced by each newly selected button.
    /// </summary>
    [SerializeField]
    private GameObject mSelectedLevel;

	// Use this for initialization
	void Start ()
	{
	    Color enableColor = new Color(1, 1, 1, 1);

        // Only children with these four names are changed; any other child keeps its look.
        foreach (Transform child in mSelectedLevel.transform)
        {
            switch (child.gameObject.name)
            {
                case "LabelLevel":
                    child.gameObject.GetComponent<UILabel>().color = enableColor;
                    break;
                case "SpriteLevelSeat":
                    child.gameObject.GetComponent<UISprite>().color = enableColor;
                    break;
                case "SpriteLevelSeatSelected":
                    foreach (Renderer mesh in child.GetComponentsInChildren<Renderer>())
                    {
                        mesh.enabled = true;
                    }
                    break;
                case "SpriteRankingMedal":
                    child.gameObject.GetComponent<UISprite>().color = enableColor;
                    break;
            }
        }
	}

    private void ChangeSelected(GameObject seleted)
    {
        // Reselecting the current button returns early, so it is not dimmed right after being
        // brightened.
        if (seleted == mSelectedLevel)
        {
            return;
        }

        Color enableColor = new Color(1, 1, 1, 1);

        foreach (Transform child in seleted.transform)
        {
            switch (child.gameObject.name)
            {
                case "LabelLevel":
                    child.gameObject.GetComponent<UILabel>().color = enableColor;
                    break;
                case "SpriteLevelSeat":
                    child.gameObject.GetComponent<UISprite>().color = enableColor;
                    break;
                // Alpha 1 here makes the seat sprite visible again after an earlier deselection
                // set it to 0.
                case "SpriteLevelSeatSelected":
                    child.gameObject.GetComponent<UISprite>().color = enableColor;
                    break;
                case "SpriteRankingMedal":
                    child.gameObject.GetComponent<UISprite>().color = enableColor;
                    break;
            }
        }

        // At alpha 0.75, unselected labels, seats and medals stay three-quarters opaque.
        Color disableColor = new Color(1, 1, 1, 0.75f);

        foreach (Transform child in mSelectedLevel.transform)
        {
            switch (child.gameObject.name)
            {
                case "LabelLevel":
                    child.gameObject.GetComponent<UILabel>().color = disableColor;
                    break;
                case "SpriteLevelSeat":
                    child.gameObject.GetComponent<UISprite>().color = disableColor;
                    break;
                case "SpriteLevelSeatSelected":
                    child.gameObject.GetComponent<UISprite>().color = new Color(1, 1, 1, 0f);
                    break;
                case "SpriteRankingMedal":
                    child.gameObject.GetComponent<UISprite>().color = disableColor;
                    break;
            }
        }

        mSelectedLevelPrev = mSelectedLevel;
        mSelectedLevel = seleted;
    }
}
