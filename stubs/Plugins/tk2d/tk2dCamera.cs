// Stand-in for 2D Toolkit's cameras and UI pieces (tk2dCamera, tk2dCameraAnchor, tk2dUIMask, tk2dUIItem).
using UnityEngine;

/// <summary>
/// The 2D camera: its screen, in world units, centred on the camera.
/// </summary>
[RequireComponent(typeof(Camera))]
public class tk2dCamera : MonoBehaviour
{
	public Camera ScreenCamera
	{
		get { return GetComponent<Camera>(); }
	}

	/// <summary>The visible area around the camera: orthographicSize up and down, as wide as the screen's aspect.</summary>
	public Rect ScreenExtents
	{
		get
		{
			Camera camera = ScreenCamera;
			float height = camera.orthographicSize * 2f;
			float width = height * camera.pixelWidth / Mathf.Max(1, camera.pixelHeight);
			return new Rect(-width * 0.5f, -height * 0.5f, width, height);
		}
	}
}

/// <summary>
/// Keeps its transform at a corner, edge middle or centre of its camera's screen (its z kept).
/// The camera is given by code, so a view never builds one for it.
/// </summary>
public class tk2dCameraAnchor : MonoBehaviour
{
	[SerializeField]
	private tk2dBaseSprite.Anchor anchor = tk2dBaseSprite.Anchor.UpperLeft;

	private Camera m_AnchorCamera;

	public tk2dBaseSprite.Anchor AnchorPoint
	{
		get { return anchor; }
		set
		{
			anchor = value;
			UpdateTransform();
		}
	}

	public Camera AnchorCamera
	{
		get { return m_AnchorCamera; }
		set
		{
			m_AnchorCamera = value;
			UpdateTransform();
		}
	}

	private void Update()
	{
		UpdateTransform();
	}

	private void UpdateTransform()
	{
		if (m_AnchorCamera == null)
		{
			return;
		}
		int column = (int)anchor % 3;
		int row = (int)anchor / 3;
		Vector3 screen = new Vector3(column * 0.5f * m_AnchorCamera.pixelWidth, row * 0.5f * m_AnchorCamera.pixelHeight, 0f);
		Vector3 world = m_AnchorCamera.ScreenToWorldPoint(screen);
		transform.position = new Vector3(world.x, world.y, transform.position.z);
	}
}

/// <summary>
/// A rectangle of the given size that hides what lies behind it; nothing is drawn.
/// </summary>
public class tk2dUIMask : MonoBehaviour
{
	public Vector2 size = new Vector2(1f, 1f);
}

/// <summary>
/// A pressable 2D Toolkit UI item.
/// </summary>
public class tk2dUIItem : MonoBehaviour
{
}
