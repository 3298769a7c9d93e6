/// <summary>
/// Shared enumerations for achievements, hit body parts, difficulty, outfits, firing modes, item,
/// slot, mission and NPC kinds, surface materials and trigger events, plus an interface for editor
/// hierarchy icons. Values run in sequence from zero, so reordering or inserting members changes
/// the meaning of any integer already stored.
/// </summary>
public enum AchievementState
{
    Doing = 0,
    Finish = 1,
}

public enum AchievementType
{
    Level_5 = 0,
    Kill_10 = 1,
}

public enum BodyParts
{
    none = 0,
    torso = 1,
    leg = 2,
    arm = 3,
    head = 4,
}

public enum Difficulty
{
    easy = 0,
    normal = 1,
    hard = 2,
    insane = 3,
}

public enum DressCode
{
    casual = 0,
    dating = 1,
    swimming = 2,
    sport = 3,
}

public enum FiringMode
{
    single = 0,
    burst = 1,
    auto = 2,
}

public interface IFHierarchyIcon
{
    string EditorIconPath { get; }
}

public enum ItemType
{
    none = 0,
    pistol = 1,
    shotgun = 2,
    smg = 3,
    rifle = 4,
    sniper = 5,
    machinegun = 6,
    equipment = 7,
    gift = 8,
}

public enum Level
{
    verylow = 0,
    low = 1,
    mid = 2,
    high = 3,
    veryhigh = 4,
}

public enum MissionType
{
    eliminate = 0,
    survival = 1,
    rescue = 2,
}

public enum NPCType
{
    civilian = 0,
    weapontrader = 1,
    clothingtrader = 2,
    itemstrader = 3,
    merc = 4,
}

public enum PhysicalMaterial
{
    wood = 0,
    dirt = 1,
    softbody = 2,
    metal = 3,
    concrete = 4,
    glass = 5,
    water = 6,
    flesh = 7,
    greenflesh = 8,
    chain = 9,
    /// <summary>
    /// Here none comes last, unlike the other enums where none is 0, so a default PhysicalMaterial
    /// value is wood.
    /// </summary>
    none = 10,
}

public enum SlotType
{
    none = 0,
    pistol = 1,
    rifle = 2,
    equipment = 3,
    armor = 4,
    helmet = 5,
}

public enum SteamAchievementKeys
{
    KILL_MAN_10 = 0,
    LEVEL_30 = 1,
    TIME_500M = 2,
}

public enum Triggers
{
    start = 0,
    active = 1,
    inactive = 2,
    click = 3,
    enter = 4,
    exit = 5,
    interact = 6,
    range = 7,
}
