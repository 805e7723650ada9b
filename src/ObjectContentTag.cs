/*
 * Reads a typed reference from a JSON object: a tag kind, an id under tid, and a count.
 */
using System;
using UnityEngine;

public class ObjectContentTag : AbsJsonObject {

    /// <summary>
    /// Kinds are grouped by range: 1 to 8 for player values, 1001 to 1005 for objects, and 2001 for
    /// missions.
    /// </summary>
    public enum TagType
    {
        PlayerMoney = 1,
        PlayerCash = 2,
        PlayerFee = 3,
        PlayerEnergy = 4,
        PlayerBattleCOF = 5,
        PlayerSkillPoint = 6,
        PlayerFriendPoint = 7,
        PlayerExp = 8,

        Card = 1001,
        Skill = 1002,
        Equipment = 1003,
        Fate = 1004,
        Item = 1005,

        Mission = 2001,
    }
    
    public TagType Type;
    public int TID;
    public int Count;

    public ObjectContentTag()
        : base()
    {

    }

    public override void ReadJson(LitJson.JsonData aData)
    {
        // A non-object node returns before anything is read, leaving the defaults. A missing type
        // casts -1, which names no member.
        if (!IsObject(aData))
        {
            return;
        }

        base.ReadJson(aData);

        Type =  (TagType)ReadInt("type", aData, -1);
        TID = ReadInt("tid", aData, -1);
        Count = ReadInt("count", aData, -1);
    }
}
