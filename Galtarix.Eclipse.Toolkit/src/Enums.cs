namespace Galtarix.Eclipse.Toolkit
{
  /// <summary>The licence levels from which an option is available.</summary>
  public enum ThresholdOption
  {
    SmartProcessingEnabled = EclipseLicenseLevel.Basic,
  }

  /// <summary>How the endorser's counter advances; above FieldIncremenetDisabled the application prints the counter.</summary>
  public enum CounterIncrementMode
  {
    None = 0,
    FieldIncremenetDisabled = 1,
  }

  /// <summary>The multifeed detection a scanner offers.</summary>
  public enum MultiFeedType
  {
    None = 0,
    DualFeedDetect = 1,
  }

  /// <summary>How the image converter names its output files: after the input file, with the page number.</summary>
  public enum NameType
  {
    NamedAsInput = 1,
  }
}
