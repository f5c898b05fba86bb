/*
 * Shows a panel on the hint layer with a randomly chosen loading tip, made of a hero's bust
 * picture and a translated line of text. Show instantiates the prefab under the hint root, and
 * Start fills it in once.
 */
using System.Collections.Generic;
using UnityEngine;
using Core;
using UnityEngine.UI;

public class HeroInfoMask : MonoBehaviour
{
    [SerializeField]
    private UIImage heroPhoto = null;

    [SerializeField]
    private UIText content_Text = null;

    private void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        UpdateHeroInfo();
    }

    void UpdateHeroInfo()
    {
        Dictionary<ushort, LoadConfigModel> configs = BaseConfig<LoadConfigModel, LoadConfigFactory>.GetConfigs();
        // Picks an index in 0..count-1 and walks the dictionary values to that position, because a
        // dictionary has no positional indexer. With 5 entries, index 3 stops on the fourth value.
        int tempRandom = Random.Range(0, configs.Keys.Count);
        int temp = 0;
        LoadConfigModel loadConfigModel = null;
        foreach (LoadConfigModel entry in configs.Values) {
            if (tempRandom == temp) {
                loadConfigModel = entry;
                break;
            }
            temp++;
        }

        var hero = BaseConfig<Hero, HeroFactory>.CreateEntity(loadConfigModel.HeroSid);

        heroPhoto.sprite = ResourceManager.Instance.GetAsset<Sprite>(hero.t_bust);
        heroPhoto.SetNativeSize();

        // The text id gets a "##" prefix before it is passed to Language.Trans.
        string text = string.Concat("##", loadConfigModel.Text);
        content_Text.text = Language.Trans(text);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public static void Show() {
        GameObject obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Common/HeroInfoMask.prefab");
        obj.transform.SetParent(UIManager.Instance.HintRoot, false);
    }
}
