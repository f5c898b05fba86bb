/*
 * Fills one scroll-list entry for a BattlePVBMail: date, boss banner, damage, leader heroes with
 * their experience, three resource counts and the remaining award icons. SetLoopItemData stores
 * the mail and redraws. The item then resizes itself and its paper background based on whether
 * awards exist and whether they need a second row.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Core;

public class MailPVBItem : MonoBehaviour, ILoopIItem
{
	[SerializeField]
	protected UIImage paperExtend = null;
	[SerializeField]
	protected UIText dateText = null;
	[SerializeField]
	protected UIImage banner = null;
	[SerializeField]
	protected UIText damageText = null;
	[SerializeField]
	protected MailHeroHeadItem[] leaderItems = null;
	[SerializeField]
	protected UIText[] resourceTexts = null;
	[SerializeField]
	protected RectTransform awardAlign_1 = null;
	[SerializeField]
	protected RectTransform awardAlign_2 = null;
	[SerializeField]
	protected RectTransform awardLayout = null;

	BattlePVBMail mail = null;

	void UpdateDisplay()
	{
		dateText.text = mail.GetDate();
		MapNpcModel npcModel = mail.GetBoss();
		banner.sprite = ResourceManager.Instance.GetAsset<Sprite>(npcModel.banner);
		damageText.text = Language.Trans("##1747", mail.Damage.ToString("N0"));
		List<Hero> leaders = mail.GetLeaders();
		int[] exps = mail.GetHeroExps();
		// leaders and exps are indexed by slot, so each must have at least as many entries as
		// leaderItems.
		for (int i = 0; i < leaderItems.Length; i++)
			{
			leaderItems[i].Hero = leaders[i];
			leaderItems[i].SetExp(exps[i]);
			}

		UIUtils.ClearAll(this.awardAlign_1);
		UIUtils.ClearAll(this.awardAlign_2);

		var alldatas = this.mail.Award?.GetAllAward();
		alldatas = alldatas ?? new List<IDataDisplayIcon>();
		int[] resourceCounts = new int[3];
		// Walking backwards lets RemoveAt drop the three resource props without skipping entries.
		// If a Sid repeats, the entry nearest the start of the list sets the count.
		for (int i = alldatas.Count - 1; i >= 0; i--)
			{
			Prop prop = null;
			if ((prop = alldatas[i] as Prop) != null)
				{
					switch(prop.Sid)
					{
						case 65001: resourceCounts[0] = prop.Count; alldatas.RemoveAt(i); break;
						case 65002: resourceCounts[1] = prop.Count; alldatas.RemoveAt(i); break;
						case 65003: resourceCounts[2] = prop.Count; alldatas.RemoveAt(i); break;
					}
				}
			}
		for (int i = 0; i < 3; i++)
			{
			resourceTexts[i].text = resourceCounts[i].ToString("N0");
			}

		// Height example: five awards give 942 + 150 = 1092 and a paper height of 916. No awards
		// give 732 and a paper height of 556.
		float height = 942;
		if (alldatas.Count > 0)
			{
			awardLayout.gameObject.SetActive(true);
			awardAlign_2.gameObject.SetActive(alldatas.Count > 4);
			height = alldatas.Count > 4 ? height + 150: height;
			for (int i = 0; i < alldatas.Count; i++)
				{
				AwardItem item = AwardItem.Create (alldatas[i]);
				item.transform.localScale = new Vector3(0.8f, 0.8f, 1);
				// The first four icons go in the first row and the rest in the second.
				item.transform.SetParent(i < 4 ? this.awardAlign_1: this.awardAlign_2, false);
				}
			}
		else
			{
			awardLayout.gameObject.SetActive(false);
			height -= 210;
			}

		RectTransform rt = this.GetMyRectTransform();
		var size = rt.sizeDelta;
		size.y = height;
		rt.sizeDelta = size;

		(this.paperExtend.transform as RectTransform).sizeDelta = new Vector2(673, 766 + (height - 942));
	}

	public RectTransform GetMyRectTransform()
	{
		return this.transform as RectTransform;
	}

	public void SetLoopItemData(object data)
	{
		this.mail = data as BattlePVBMail;
		this.UpdateDisplay();
	}
}
