/*
 * Pairs one currency with an amount held as an ObscuredDouble, and formats the pair by passing
 * that amount to the currency's own formatter.
 */
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// An amount of one currency.
/// </summary>
[System.Serializable]
public class CurNumPair
{
    public data_currency_element currency;
    public ObscuredDouble num;

    public CurNumPair() { }

    public CurNumPair(data_currency_element currency, double num)
    {
        this.currency = currency;
        this.num = num;
    }

    public string toStringFormat(bool withIcon)
    {
        return currency.toStringFormat(num, withIcon);
    }
}
