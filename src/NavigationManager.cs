/*
 * Keeps one public dictionary mapping string keys to non-generic Stack instances.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NavigationManager
{
    public Dictionary<string, Stack> navigationStacks = new Dictionary<string, Stack>();
}
