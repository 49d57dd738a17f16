/*
 * Serializable pairing of a skin's name with its body sprite.
 */
using System;
using UnityEngine;

[Serializable]
public class SkinSprites
{
    public string name;
    public Sprite body;
}
