/*
 * Serializable holder of a melee weapon type; the copy constructor duplicates it.
 */
using System;

[Serializable]
public class MeleeWeaponData
{
    public MeleeWeaponType type;

    public MeleeWeaponData()
    {
    }

    public MeleeWeaponData(MeleeWeaponData other)
    {
        type = other.type;
    }
}
