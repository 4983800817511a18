using UnityEngine;

/// <summary>
/// The race camera: it follows the player's car at the distance and height of the camera mode.
/// </summary>
public class CameraFollow : MonoBehaviour
{
	public static CameraFollow INSTANCE = null;

	public float distance;
	public float height;

	void Awake()
	{
		INSTANCE = this;
	}

	void Start()
	{
		CONST.InitCameraProperty(GAME_SETTINGS.CameraMode);
		InitializeCamera();
	}

	public void InitializeCamera()
	{
		distance = CONST.CAMERA_DISTANCE;
		height = CONST.CAMERA_HEIGHT;
	}

	void Update()
	{
		if (GameController.GetInstance() && GameController.GetInstance().GetPlayer())
		{
			transform.position = GameController.GetInstance().GetPlayer().transform.position + new Vector3(0.0f, height, -distance);
		}
	}
}
