/*
 * Loads troop placement data from the BattlePositionConfig JSON text asset into a lazily created
 * shared instance. LoadConfig must run before GetPositionConfig, which otherwise works on a null
 * list. Each JSON entry becomes one BattleTroopPosition holding a parsed position, rotation, camp
 * and troop type. OnDestroy drops the shared instance, so the next Instance access creates an
 * empty one that needs LoadConfig again.
 */
using LitJson;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Core;
using UnityEngine;

public class BattleConfig
{
    private static BattleConfig sInstance;
    private List<BattleTroopPosition> positionConfigs;

    public BattleConfig()
    { 
    
    }

    public void LoadConfig()
    {
        // The list is rebuilt on each call, so loading twice replaces the entries instead of
        // appending to them.
        positionConfigs = new List<BattleTroopPosition>();
        TextAsset asset = ResourceManager.Instance.GetAsset<TextAsset>("BattlePositionConfig");
        JsonData jd = JsonMapper.ToObject(asset.text);
        // Each element must hold string name, position and angle fields plus integer camp and
        // troop fields; a field of another JSON type makes the explicit LitJson cast throw.
        foreach (JsonData j in jd)
        {
            string name = (string)j["name"];
            string position = (string)j["position"];
            string angle = (string)j["angle"];
            int camp = (int)j["camp"];
            int troop = (int)j["troop"];

            BattleTroopPosition bPosition = new BattleTroopPosition(name, position, angle, camp, troop);
            positionConfigs.Add(bPosition);
        }
    }

    public BattleTroopPosition[] GetPositionConfig()
    {
        // ToArray returns a new copy on every call, so callers cannot add or remove stored
        // entries.
        return positionConfigs.ToArray();
    }

    public static BattleConfig Instance
    {
        get 
        {
            if (sInstance == null)
            {
                sInstance = new BattleConfig();
            }
            return sInstance;
        }
    }

    public void OnDestroy()
    {
        sInstance = null;
    }
}

public class BattleTroopPosition
{
    private string name;
    private Vector3 position;
    private Vector3 angles;
    private BattleEnumManager.CampEnum camp;
    private BattleEnumManager.TroopEnum typeValue;

    public BattleTroopPosition(string name, string position, string angles, int camp, int typeValue)
    {
        this.name = name;
        // Position and angle are comma-separated triples such as "1.5,0,-2". Fewer than three
        // parts throws IndexOutOfRangeException, and any extra parts are ignored.
        string[] postionStr = position.Split(',');
        string[] anglesStr = angles.Split(',');
        // float.Parse uses the invariant culture, so the decimal separator does not depend on the
        // device locale.
        this.position = new Vector3(float.Parse(postionStr[0], CultureInfo.InvariantCulture), float.Parse(postionStr[1], CultureInfo.InvariantCulture), float.Parse(postionStr[2], CultureInfo.InvariantCulture)); 
        this.angles = new Vector3(float.Parse(anglesStr[0], CultureInfo.InvariantCulture), float.Parse(anglesStr[1], CultureInfo.InvariantCulture), float.Parse(anglesStr[2], CultureInfo.InvariantCulture)); 
        // The int is narrowed to byte before the enum cast; for example, camp 1 gives Defender and
        // troop 2 gives Cannon.
        this.camp = (BattleEnumManager.CampEnum)(byte)camp;
        this.typeValue = (BattleEnumManager.TroopEnum)(byte)typeValue;
    }

    public string Name
    {
        get
        {
            return name;
        }
    }

    public Vector3 Position
    {
        get
        {
            return position;
        }
    }

    public Vector3 Angles
    {
        get
        {
            return angles;
        }
    }

    public BattleEnumManager.CampEnum Camp
    {
        get
        {
            return camp;
        }
    }

    public BattleEnumManager.TroopEnum TypeValue
    {
        get
        {
            return typeValue;
        }
    }
}
