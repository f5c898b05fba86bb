/*
 * Pairs a legion message with its list rank, which the window numbers from 1. The empty
 * constructor leaves Rank at 0 and Msg null.
 */
using UnityEngine;

public class LegionPropertyItemMessage
{
    private int _rank;
    private LegionMessage _msg;
    public int Rank { get { return _rank; } }
    public LegionMessage Msg { get { return _msg; } }
    public LegionPropertyItemMessage() { }

    public LegionPropertyItemMessage(int rank,LegionMessage msg)
    {
        _rank = rank;
        _msg = msg;
    }
}
