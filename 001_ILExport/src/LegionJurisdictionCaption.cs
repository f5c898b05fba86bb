/*
 * Labels one jurisdiction row. Assigning Data writes its Name into the caption text, so Data must
 * be non-null.
 */
using UnityEngine;
using UnityEngine.UI;

public class LegionJurisdictionCaption : MonoBehaviour
{
    [SerializeField]
    protected Text _uiCaption;

    protected LegionJurisdiction _data;
    public LegionJurisdiction Data
    {
        get { return _data; }
        set { _data = value;
            _uiCaption.text = _data.Name;
        }
    }
}
