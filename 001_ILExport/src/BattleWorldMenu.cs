/*
 * Button that goes to the world map from the scenes in goMapScenes and back to the main scene from
 * anywhere else. Start picks the mode, label and icon once.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;
public class BattleWorldMenu : BaseMenu
{
    [HeaderAttribute("前往地图图标")]
    [SerializeField]
    private GameObject m_mapIcon = null;
    [HeaderAttribute("前往城市图标")]
    [SerializeField]
    private GameObject m_cityIcon = null;
    [HeaderAttribute("前往目标文本")]
    [SerializeField]
    private UnityEngine.UI.Text m_goTxt = null;

	private static SCENE_DEF[] goMapScenes = new SCENE_DEF[]{ SCENE_DEF.MainScene };
	private bool goMap = false;

    void Start()
    {
		foreach (var scene in goMapScenes)
        {
			// goMap ends true if the current scene matches any listed scene.
			goMap = UIManager.Instance.IsScene(scene);
			if (goMap)
				break;
		}

        // Replaces the listener that BaseMenu.Awake added, so clicks reach OnClick and not
        // ChooseMenu(defaultPage).
        m_menuBtn.OnClick.RemoveAllListeners();
		m_menuBtn.OnClick.AddListener(OnClick);

		m_goTxt.text = Language.Trans(goMap ? "##8691" : "##8692");
		m_mapIcon.SetActive(goMap);
		m_cityIcon.SetActive(!goMap);
    }

    public override void ChooseMenu(int page, params object[] args)
    {
        if (goMap)
        {
			if (page == 0)
			{
				// With four or more args, args[2] and args[3] are passed as the map coordinates.
				if (args.Length < 4)
				{
					MapManager.Instance.EnterMap();
				}
				else
				{
					MapManager.Instance.EnterMap((int)args[2], (int)args[3], false);
				}
			}
		}
		else
		{
            if (page != 0)
            {
                MapManager.Instance.GoToMainScene(2);
            }
        }
	}

    private void OnClick()
    {
		if (goMap)
		{
			MapManager.Instance.EnterMap();
		}
		else
		{
			MapManager.Instance.GoToMainScene(2);
		}
	}
}
