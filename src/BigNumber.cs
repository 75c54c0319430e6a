using System;

/// <summary>
/// A game amount (gold, hp) that can grow past what an int holds.
/// </summary>
[Serializable]
public struct BigNumber {
  public double Value;

  public BigNumber(double value) {
    Value = value;
  }

  public static implicit operator BigNumber(double value) {
    return new BigNumber(value);
  }

  public static BigNumber operator +(BigNumber a, BigNumber b) {
    return new BigNumber(a.Value + b.Value);
  }

  public static BigNumber operator /(BigNumber a, int b) {
    return new BigNumber(a.Value / b);
  }

  public override string ToString() {
    return Value.ToString("0.##");
  }
}
