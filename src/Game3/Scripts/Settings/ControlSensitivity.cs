public enum ControlSensitivity
{
	NORMAL,
	HIGH,
	MAXIMUM,
}
