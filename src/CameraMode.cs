/// <summary>
/// Four camera states: menu, follow, photo and cinematic views.
/// </summary>
public enum CameraMode
{
	CameraMenu,
	CameraFollow,
	CameraPhoto,
	CameraCinematic
};
