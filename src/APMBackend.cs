/// <summary>
/// Five test product identifiers numbered 1 to 5, plus a consumable-or-not flag.
/// </summary>
public enum AiBeiIAPTestProdouctID
{
    WARES_ID_1 = 1,
    WARES_ID_2 = 2,
    WARES_ID_3 = 3,
    WARES_ID_4 = 4,
    WARES_ID_5 = 5
}
public enum ConsumType
{
    Consum,
    NonComsum,
  
}
