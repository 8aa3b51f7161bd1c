/*
 * Declares a Unity component with no members; it only imports the Steamworks namespace.
 */
using UnityEngine;

using Steamworks;

public class SteamLeaderboards : MonoBehaviour
{
}
