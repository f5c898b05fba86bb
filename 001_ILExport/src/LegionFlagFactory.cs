/*
 * Calls Init once on every loaded flag sample so each flag's offset gets parsed. Later calls
 * return at once because _isInited is then true.
 */
using System.Collections.Generic;
using Core;

///<summary>
///   <para>军团旗帜配置文件。</para>
///</summary>
public class LegionFlagFactory : ConfigFactory<LegionFlagFactory>
{
    protected bool _isInited = false;

    public void Init()
    {
        if (this._isInited)
            return;
        Dictionary<ushort, Sample>.Enumerator enumerator = this.GetAllSample().GetEnumerator();
        while (enumerator.MoveNext())
            enumerator.Current.Value.Init();
        this._isInited = true;
    }
}
