/*
 * A config record whose stored unlock condition ID is looked up as a Condition config on every
 * read, paired with its own factory.
 */
using Core;
using HotIL.Generated;

public class SourceLocationUnlockFactory:ConfigFactory<SourceLocationUnlockFactory>{}

public class SourceLocationUnlock : BaseConfig<SourceLocationUnlock, SourceLocationUnlockFactory>{

	/// <summary>
	///解限条件ID关联condition
	/// </summary>
	protected ushort t_unlockCondition;

	/// <summary>
	///解限条件ID关联condition
	/// </summary>
	public Condition UnlockCondition {
	 	get {
	 		return Condition.GetConfig (this.t_unlockCondition);
	 	}
	}
}
