using System;

[Flags]
public enum ControlAxisType
{
	NONE = 0,
	POWER = 1,
	PITCH = 2,
	ROLL = 4,
	YAW = 8,
}
