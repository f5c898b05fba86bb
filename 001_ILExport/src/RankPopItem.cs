/*
 * Draws one leaderboard row from rank data: a head photo or a legion flag, a name, a grouped
 * value, and either a medal sprite or a rank number. Rows are built by the static Create methods,
 * which instantiate the row prefab under a parent and fill it. A loop list can also fill a row
 * through SetLoopItemData, which forwards to the matching UpdateDisplay overload. The overload
 * that takes a Ranking hides the parts its config turns off. The other overloads set every part
 * directly and use fallback text for unranked entries.
 */
using UnityEngine;
using Core;
using UnityEngine.UI;

public class RankPopItem : MonoBehaviour, ILoopIItem {

	[Header("排名图标")] [SerializeField] Core.UIImage rankIcon = null;
	[Header("排名数字")] [SerializeField] BMPFont_S rankTxt = null;
	[Header("英雄头像")] [SerializeField] PlayerHeadPhoto head = null;
	[Header("联盟旗帜")] [SerializeField] LegionFlagView flag = null;
	[Header("名字文本")] [SerializeField] Core.UIText nameTxt = null;
	[Header("值文本")] [SerializeField] Core.UIText valueTxt = null;
	[Header("名字文本对象")] [SerializeField] GameObject nameObj = null;
	[Header("值文本对象")] [SerializeField] GameObject valueObj = null;
	[Header("排名文本对象")] [SerializeField] GameObject rankObj = null;
	[Header("头像对象")] [SerializeField] GameObject iconObj = null;
	[Header("排名图标")] [SerializeField] Core.UIImage bg = null;

	const string iconName = "pb_rank_0";

	public void UpdateDisplay(RankLoopData loopData) {
        this.UpdateDisplay(loopData.RankData, loopData.Ranking);
    }

	public void UpdateDisplay(IRankData data, Ranking ranking) {
		// Missing data or a missing config leaves the row unchanged.
		if (data == null || ranking == null) return; 

		// Parts are only ever deactivated here, never reactivated, so a reused row object keeps
		// any part that an earlier config hid.
		if( !ranking.ShowHead) {
			this.iconObj.SetActive( false);
		} else {
			// When IsPersonal is true the flag is shown and the head is hidden; when it is false
			// the head photo is shown and the flag is hidden.
			if (ranking.IsPersonal) {
				this.flag.Data = data.Flag;
				this.head.gameObject.SetActive(false);
			}
			else {
				this.head.SetData(data.Head, data.Id);
				this.flag.gameObject.SetActive(false);
			}
		}
		if( !ranking.ShowName) {
			this.nameTxt.gameObject.SetActive(false);
		} else {
			this.nameTxt.text = data.Name;
		}
		if( !ranking.ShowValue) {
			this.valueTxt.gameObject.SetActive(false);
		} else {
			// "N0" groups digits and drops decimals, so 1234567 becomes "1,234,567" under a
			// culture that uses commas.
			this.valueTxt.text = data.Value.ToString("N0");
		}
		if( !ranking.ShowRank) {
			this.rankObj.SetActive(false);
		} else {
			this.SetRank(data.Rank);
		}
	}
	/// <summary>
	/// Sets every part with no config, always filling the head and hiding the flag.
	/// </summary>
	public void UpdateDisplay(IRankData data) {

		if (data == null) return;

		this.head.SetData(data.Head, data.Id);
		this.flag.gameObject.SetActive(false);
		this.nameTxt.text = data.Name;
		this.valueTxt.text = data.Value.ToString("N0");

		this.SetRank(data.Rank);
	}

	/// <summary>
	/// Ranks 1 to 3 use a medal sprite named by suffix, e.g. rank 2 loads "pb_rank_02"; other
	/// ranks show the number text.
	/// </summary>
	private void SetRank(int rank) {
		if (rank > 0 && rank < 4) {
			this.rankIcon.gameObject.SetActive(true);
			this.rankTxt.gameObject.SetActive(false);

			this.rankIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>(iconName + rank);
		} else {
			this.rankIcon.gameObject.SetActive(false);
			this.rankTxt.gameObject.SetActive(true);

			this.rankTxt.Text = rank.ToString();
		}
	}

	/// <summary>
	/// 数字转emojiBMP--解决数字自动排版导致显示错误
	/// </summary>
	private string Number2Emoji(int number) {
		char[] numArry = number.ToString().ToCharArray();
		var result = "";
		foreach (var num in numArry) {
			result += "[^" + (int.Parse(num.ToString()) + 6) + "]";
		}
		return result;
	}

	public static RankPopItem Create(Component parent, IRankData data, Ranking ranking) {
		// Loads the row prefab synchronously and takes its RankPopItem component; if the prefab
		// lacks one, GetComponent returns null and the UpdateDisplay call throws.
		RankPopItem item = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Rank/RankPopWindow/RankWindowItem.prefab", parent.transform, false).GetComponent<RankPopItem>();
		item.UpdateDisplay(data, ranking);
		return item;
	}

	public static RankPopItem Create(Component parent, IRankData data) {
		RankPopItem item = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Rank/RankPopWindow/RankWindowItem.prefab", parent.transform, false).GetComponent<RankPopItem>();
		item.UpdateDisplay(data);
		return item;
	}

	/// <summary>
	/// 显示排行榜第一个数据(自己的)
	/// </summary>
	public void UpdateDisplay(int rank, string name, int flag, int value, int max = 20) {
		this.head.gameObject.SetActive(false);
		// Rank 0 counts as unranked and shows the cap with a plus, such as "20+" for the default
		// max; the number text object is not activated here.
		if (rank == 0) {
			this.rankTxt.Text = string.Format("{0}+",max.ToString());
			this.rankIcon.gameObject.SetActive(false);
		} else {
			this.SetRank(rank);
		}
		this.nameTxt.text = name;
		this.flag.Data = flag;
		this.valueTxt.text = value.ToString("N0");
	}

	public void UpdateDisplay(int userId, int rank, string name, string head, int value, int max= 100) {
		this.flag.gameObject.SetActive(false);
		// An unranked entry or a rank beyond 999 shows "999+", so rank 1500 gives "999+" while
		// rank 2 goes to the medal sprite.
		if (rank == 0 || rank > 999) {
			this.rankTxt.Text = "999+";
			this.rankIcon.gameObject.SetActive(false);
		}
		else {
			this.SetRank(rank);
		}
		this.nameTxt.text = name;
		this.head.SetData(head, userId);
		this.valueTxt.text = value.ToString("N0");
	}

    public RectTransform GetMyRectTransform() {
        return this.transform as RectTransform;
    }

    public void SetLoopItemData(object data) {
        // Any other type, and null, leave the row unchanged.
        if (data is IRankData) UpdateDisplay(data as IRankData);
        else if (data is RankLoopData) UpdateDisplay(data as RankLoopData);
    }
}
