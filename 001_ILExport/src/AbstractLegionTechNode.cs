/*
 * Base for Unity components that form a tree of tech nodes. Each node holds a position value, a
 * settable parent reference and a list of children, and each subclass decides what being lit
 * means.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class AbstractLegionTechNode : MonoBehaviour
{
    protected LegionTechPosition _position;
    protected AbstractLegionTechNode _uiParent;
    public LegionTechPosition Position
    {
        get
        {
            return _position;
        }
        set
        {
            _position = value;
        }
    }
    public AbstractLegionTechNode Parent
    {
        set
        {
            _uiParent = value;
        }
        get
        {
            return _uiParent;
        }
    }
    /// <summary>
    /// Children returns this live list, so callers add or remove nodes on it directly, and nothing
    /// here keeps Parent in step with it.
    /// </summary>
    protected List<AbstractLegionTechNode> _uiChildren = new List<AbstractLegionTechNode>();
    public List<AbstractLegionTechNode> Children
    {
        get
        {
            return _uiChildren;
        }
    }
    public abstract bool IsLight
    {
        set;
        get;
    }
}
