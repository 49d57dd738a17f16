/*
 * Serializable holder of a ranged weapon type; the copy constructor duplicates it.
 */
using System;

[Serializable]
public class RangeWeaponData
{
    public RangeWeaponType type;

    public RangeWeaponData()
    {
    }

    public RangeWeaponData(RangeWeaponData other)
    {
        type = other.type;
    }
}
