/*
 * Holds one compile-time string constant, a path prefix ending in a slash.
 */
using UnityEngine;

public static class LifeAsARoot 
{
    public const string MENU_ROOT = "Example Studio/Life As A/";
}
