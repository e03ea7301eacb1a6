/*
 * Moves a tooltip with the mouse every frame. It places the tooltip 20 pixels right of the cursor,
 * and 120 pixels up less the text box height. The text from UIHelper.toolTipText is shown only
 * when it is non-null, no menu is open (activeMenu -1) and the game is not pausing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToolTipScript : MonoBehaviour {

    public GameMenuManager menuManager;

    Vector3 position;
    Vector3 mousePositionScreen;
    GameObject toolTipBox;
    GameObject toolTipBackground;
    Vector2 offset = new Vector2(20f, 120f);
    float textBoxHeight;

    // Use this for initialization
    void Start () {
        position = new Vector3(0f, 0f, 0f);
        toolTipBox = transform.GetChild(1).gameObject;
        // Child order matters: index 0 is the background and index 1 is the Text.
        toolTipBackground = transform.GetChild(0).gameObject;
        setToolTipActive(false);
        // The height is read once, so later resizing of the box is ignored.
        textBoxHeight = toolTipBox.GetComponent<RectTransform>().rect.height;
    }
	
	// Update is called once per frame
	void Update () {
        mousePositionScreen = Input.mousePosition;
        // With the mouse at (500, 300) and a height of 80, the tooltip lands at (520, 340).
        position = new Vector3(mousePositionScreen.x + offset.x, mousePositionScreen.y - textBoxHeight + offset.y, mousePositionScreen.z);
        transform.position = position;

        if (UIHelper.toolTipText != null && menuManager.activeMenu == -1 && !menuManager.pausing) {
            setToolTipActive(true);
            toolTipBox.GetComponent<Text>().text = UIHelper.toolTipText;
        }
        else {
            setToolTipActive(false);
        }
	}

    void setToolTipActive(bool active) {
        toolTipBox.SetActive(active);
        toolTipBackground.SetActive(active);
    }
}
