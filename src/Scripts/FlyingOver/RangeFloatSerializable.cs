/*
 * A float range, editable in the Inspector, given by start and length, with end derived.
 */
using System;

[Serializable]
public class RangeFloatSerializable
{
    public float start;
    public float length;

    public float end
    {
        get { return start + length; }
    }
}
