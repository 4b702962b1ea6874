namespace ThriftProtocol
{
  /// <summary>
  /// Kinds of item a gift, reward or store product names. Character is 6 (the store bundles name it so).
  /// </summary>
  public enum ItemType
  {
    Currency = 1,
    Boost = 2,
    Armor = 3,
    MeleeWeapon = 4,
    RangedWeapon = 5,
    Character = 6,
  }
}
