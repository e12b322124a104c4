/*
 * Prices an upgrade as a cost that grows exponentially with level, paid in one currency, and
 * prices a partial refund. Both getUpgradeCost and getRefundCost take their amounts from
 * Calculate.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class UpgradeCostFormular : GarlicFormularInterface<double> {
    public data_currency_element currency_type;
    public ObscuredInt initial_cost;
    public ObscuredFloat multiplier;
    public bool refundable;
    [ConditionalHideAttribute("refundable", true)]
    public float refund_rate;

    public UpgradeCostFormular(data_currency_element currency_type, int initial_cost, float multiplier, bool refundable, float refund_rate)
    {
        this.currency_type = currency_type;
        this.initial_cost = initial_cost;
        this.multiplier = multiplier;
        this.refundable = refundable;
        this.refund_rate = refund_rate;

    }

    /// <summary>
    /// Rounds initial_cost times multiplier^level up, so level 0 costs initial_cost. With 100 and
    /// 1.5, level 2 gives 225.
    /// </summary>
    public double Calculate(int level) {
        return Math.Ceiling((int)initial_cost * Math.Pow(multiplier, level));

    }

    public CurNumPair getUpgradeCost(int level) {
        return new CurNumPair(currency_type, Calculate(level));
    }

    public CurNumPair getRefundCost(int level) {

        double refundCost = 0;
        // only if the level >= 1
        if (level >= 1) {
            // Refunds the previous level's cost times refund_rate, truncated. Level 3 at rate 0.5
            // gives 225 × 0.5 = 112.
            refundCost = (int)( Calculate(level - 1) * refund_rate);
        }


        return new CurNumPair(currency_type, refundCost);
    }

} //class
