/*
 * A window that reads two whole-number coordinates from its input fields and asks MapManager to
 * enter the map at that point, then closes itself.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class MapCoordinateWindow : UIWindow
{
    [SerializeField]
    private UnityEngine.UI.Text serverName = null;

    [SerializeField]
    private UIInputField psx_Input = null;
    [SerializeField]
    private UIInputField psy_Input = null;

    protected override void Awake()
    {
        base.Awake();
        this.backButton.onClick.AddListener(() => { Close(); });

        serverName.text = "ServerName";
    }

    public void GoToOnClick()
    {
        int x, y;
        // If either field does not parse as a whole number, the click does nothing and the window
        // stays open.
        if (!int.TryParse(psx_Input.text, out x) || !int.TryParse(psy_Input.text, out y))
        {
            return;
        }
        MapManager.Instance.EnterMap(x, y);

        this.Close();
    }
}
