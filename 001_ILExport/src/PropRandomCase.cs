/*
 * Item case whose description is translated from "##" plus t_desc, with a DoUsing that does
 * nothing.
 */
using Core;

public class PropRandomCase : PropCase
{
    public override string Desc
    {
        get
        {
            return Language.Trans("##" + t_desc);
        }
    }

    public override void DoUsing(int count = 1)
    {
    }
}
