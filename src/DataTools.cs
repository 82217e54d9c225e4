/*
 * Holds one shared static float, HoverScale, set to 1.1.
 */
using UnityEngine;
public class DataTools
{
    public static float HoverScale = 1.1f;
}
