/*
 * Formats a server time value using the localized chat timestamp format.
 */
using Core;
using UnityEngine;

public class TimeUtils
{
    public static string ToCurrentInterval(int time)
    {
        return ServerDateSync.Instance.Convert2ServerDataTime(time).ToString(Language.Trans("##Chat_MessageTimeFormat"));
    }
}
