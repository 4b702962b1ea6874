namespace ThriftProtocol
{
  /// <summary>
  /// Kind of an Error; Maintenance and Bank go with Error's MaintenanceMessageParams and BankErrorParams.
  /// </summary>
  public enum ErrorCode
  {
    None = 0,
    Unknown = 1,
    Deserialize = 2,
    Exception = 3,
    Communication = 4,
    OutOfSync = 5,
    BinaryUpdate = 6,
    UpdateDataModel = 7,
    Maintenance = 8,
    Bank = 9,
  }
}
