/*
 * Mail variant of the hero head. With no hero it hides the experience and star rows and shows a
 * no-hero message. Otherwise it shows stars up to the hero's rating.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;
using ExpType = System.UInt32;

public class MailHeroHeadItem : HeroHeadItem
{
	[SerializeField]
	protected UIText expTxt = null;
	[SerializeField]
	protected UIText noheroTxt = null;
	[SerializeField]
	protected UIImage[] starts = null;

	public override void UpdateDisplay ()
	{
		base.UpdateDisplay ();
		if (_hero == null)
			{
			expTxt.transform.parent.gameObject.SetActive(false);
			noheroTxt.text = Language.Trans("##1745");
			starts[0].transform.parent.gameObject.SetActive(false);
			}
		else
			{
			noheroTxt.text = "";
			expTxt.transform.parent.gameObject.SetActive(true);
			starts[0].transform.parent.gameObject.SetActive(true);
			for (int i = 0; i < starts.Length; i++)
				{
				// With t_Rating 3 and five star images, indices 0 to 2 are shown and 3 to 4 are
				// hidden.
				starts[i].gameObject.SetActive(i < _hero.t_Rating);
				}
			}
	}

	public void SetExp(int value)
	{
		// N0 adds group separators, so 12345 is shown as 12,345 in an invariant-style culture.
		expTxt.text = Language.Trans("##1285", value.ToString("N0"));
	}
}
