public enum ApproachCameraMode
{
	NONE,
	SIDEBYSIDE,
	PICTUREINPICTURE,
}
