/*
 * An empty plain class with no members, not a Unity component.
 */
using UnityEngine;

public class DataProvider
{
}
