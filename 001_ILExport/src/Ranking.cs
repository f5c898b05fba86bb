/*
 * Holds one ranking's display config. Flags are stored as bytes, where any nonzero value means
 * true. Text fields are stored as language keys, and each getter prefixes its key with "##" and
 * translates it on every read. The parameterless constructor sets every flag to 0 (false) and
 * every key to empty.
 */
using UnityEngine;
using Core;

public class Ranking : BaseConfig<Ranking, RankingFactory> {

	private const byte FALSE = 0;

	readonly string name;
	readonly byte type;
	readonly byte paging;
	readonly byte showOwn;
	readonly byte showRank;
	readonly byte showHead;
	readonly byte showName;
	readonly byte showValue;
	readonly string rankTitle;
	readonly string headTitle;
	readonly string nameTitle;
	readonly string valueTitle;
	readonly string tip;

	/// <summary>
	/// The key is translated on each access rather than cached, so the result follows the current
	/// language.
	/// </summary>
	public string Name { get { return Language.Trans("##" + name); } }
	/// <summary>
	/// Any nonzero type counts as personal; type 2 gives true just as type 1 does.
	/// </summary>
	public bool IsPersonal { get { return (type != FALSE); } }//是否是个人排名
	public bool Paging { get { return (paging != FALSE); } }
	public bool ShowOwn { get { return (showOwn != FALSE); } }
	public bool ShowRank { get { return (showRank != FALSE); } }
	public bool ShowHead { get { return (showHead != FALSE); } }
	public bool ShowName { get { return (showName != FALSE); } }
	public bool ShowValue { get { return (showValue != FALSE); } }
	public string RankTitle { get { return Language.Trans("##" + rankTitle); } }
	public string HeadTitle { get { return Language.Trans("##" + headTitle); } }
	public string NameTitle { get { return Language.Trans("##" + nameTitle); } }
	public string ValueTitle { get { return Language.Trans("##" + valueTitle); } }
	public string Tip { get { return Language.Trans("##" + tip); } }

	public Ranking() {
		name = string.Empty;
		type = FALSE;
		paging = FALSE;
		showOwn = FALSE;
		showRank = FALSE;
		showHead = FALSE;
		showName = FALSE;
		showValue = FALSE;
		rankTitle = string.Empty;
		headTitle = string.Empty;
		nameTitle = string.Empty;
		valueTitle = string.Empty;
		tip = string.Empty;
	}
}
