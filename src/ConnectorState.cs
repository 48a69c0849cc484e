/*
 * Defines four states with fixed values, from Non at -1 to Off at 2.
 */
using UnityEngine;

public enum ConnectorState {Non = -1, Locked = 0, Active =1, Off = 2}
