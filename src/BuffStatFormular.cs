/*
 * Computes a float buff value from an upgrade level, using one of two formulas chosen by op_type.
 * It is serializable so the operation, starting value and factor can be set as data, and they are
 * stored as obscured floats.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class BuffStatFormular : GarlicFormularInterface<float>
{
    public OperationType op_type;
    public ObscuredFloat initial_value;
    public ObscuredFloat factor;

    public BuffStatFormular(OperationType op_type, float initial_value, float factor)
    {
        this.op_type = op_type;
        this.initial_value = initial_value;
        this.factor = factor;
    }

    /// <summary>
    /// With sum, level 3, initial 2 and factor 0.5 give 2 + 1.5 = 3.5, and level 0 or below gives
    /// 0. With pow, level 0 or below gives 1.
    /// </summary>
    public float Calculate(int level)
    {
        switch (op_type)
        {
            case OperationType.sum:
                if(level > 0){
                    return initial_value + factor * level;
                }
                else{
                    return 0;
                }    
            case OperationType.pow:
                if(level > 0){
                    // The exponent is the player character's lv, not the level argument. For
                    // example, factor 0.1, level 2 and character lv 3 give 1.2^3 + initial_value =
                    // 1.728 + initial_value.
                    return Mathf.Pow(1+factor*level, (int)player.ins.character.lv) + initial_value;
                }
                else{
                    return 1;
                }    
            default:
                return 0;
        }
    }

    public enum OperationType
    {
        sum,
        pow
    }
}
