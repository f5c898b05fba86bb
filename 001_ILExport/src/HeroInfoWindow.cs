/*
 * Tabbed hero window with four pages: base info, war horses, quality up and skills. The hero comes
 * in through SetInitParams or ReShow and is stored by UpdateRedPoint, which also sets the title
 * and the red points on tabs 0, 2 and 3. ButtonGroupHandler passes that stored hero to whichever
 * page is current. The base page's ChangeHeroListener calls back into UpdateRedPoint, so swiping
 * to another hero there retargets the whole window. Prop, equip, source and login commands
 * re-fetch the hero by Sid and refresh the same state.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class HeroInfoWindow : BasePageWindow
{
    private bool awt;
    public bool OnlyShow
    {
        get
        {
            return awt;
        }
        private set
        {
            awt = value;
        }
    }

    protected override void Start()
    {
        this.RegistCmd("Prop_UpdateBatch");
        this.RegistCmd("Prop_Update");
        this.RegistCmd("Prop_Remove");
        this.RegistCmd("Player_SourceChanged");
        this.RegistCmd("Equip_Update");
        this.RegistCmd("EquipMgr_Remove");
        this.RegistCmd("PlayerLogin");

        // Tab labels are set before base.Start, which builds the first page.
        btngroup.buttons[0].transform.Find("Text").GetComponent<Text>().text = Core.Language.Trans("##1116");
        btngroup.buttons[1].transform.Find("Text").GetComponent<Text>().text = Core.Language.Trans("##1117");
        btngroup.buttons[2].transform.Find("Text").GetComponent<Text>().text = Core.Language.Trans("##1118");
        btngroup.buttons[3].transform.Find("Text").GetComponent<Text>().text = Core.Language.Trans("##1119");
        base.Start();
    }

    private Hero hero = null;

    private void UpdateRedPoint(Hero hero)
    {
        // The stored hero is what ButtonGroupHandler later pushes to each page, so this call also
        // decides which hero the next selected tab shows.
        this.hero = hero;
        titleText.text = hero.Name;
        // The same offset is passed for both offset arguments of RedPointEx.Get.
        Vector3 offset = new Vector3(1, 1, -10);
        RedPointEx.Get(btngroup.buttons[0].gameObject, offset, offset).EnablePoint = hero.HadEnableEquip();
        RedPointEx.Get(btngroup.buttons[2].gameObject, offset, offset).EnablePoint = hero.EnableQualityRise();
        RedPointEx.Get(btngroup.buttons[3].gameObject, offset, offset).EnablePoint = hero.EnableSkillRise();
    }

    public override void SetInitParams(params object[] args)
    {
        UpdateRedPoint(args[0] as Hero);
    }

    public override void ReShow(params object[] args)
    {
        UpdateRedPoint(args[0] as Hero);
    }

    protected override void ButtonGroupHandler(RadioButton btn)
    {
        base.ButtonGroupHandler(btn);
        if (currentPanel != null)
        {
            switch (currentIndex)
            {
                case 0:
                    currentPanel.GetComponent<HeroBasePanel>().Hero = this.hero;
                    break;
                case 1:
                    currentPanel.GetComponent<HeroWarHorsesPanel>().Hero = this.hero;
                    break;
                case 2:
                    currentPanel.GetComponent<HeroQualityUpPanel>().Hero = this.hero;
                    break;
                case 3:
                    currentPanel.GetComponent<HeroSkillPanel>().Hero = this.hero;
                    break;
            }
        }

    }

    protected override GameObject InitCreatePage(int index)
    {
        GameObject page = null;
        switch (index)
        {
            case 0:
                page = HeroBasePanel.ShowGameObject(transform);
                // Only the base page reports hero changes back; the other pages just receive the
                // hero.
                page.GetComponent<HeroBasePanel>().ChangeHeroListener = UpdateRedPoint;
                break;
            case 1:
                page = HeroWarHorsesPanel.ShowGameObject(transform);
                break;
            case 2:
                page = HeroQualityUpPanel.ShowGameObject(transform);
                break;
            case 3:
                page = HeroSkillPanel.ShowGameObject(transform);
                break;
        }
        return page;
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (
            cmd == "Prop_UpdateBatch" ||
            cmd == "Prop_Update" ||
            cmd == "Prop_Remove" ||
            cmd == "Player_SourceChanged" ||
            cmd == "Equip_Update" ||
            cmd == "EquipMgr_Remove" ||
            cmd == "PlayerLogin"
            )
        {
            // The hero is looked up again by Sid so the red points use the manager's current
            // object.
            UpdateRedPoint(Player.Instance.HeroMgr.GetHero(hero.Sid));
        }
    }
}
