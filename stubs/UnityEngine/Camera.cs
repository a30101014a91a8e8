// Stand-in for UnityEngine.Camera: a perspective camera looking along its +z, with the screen maths the scripts use.
using System;

namespace UnityEngine;

public class Camera : Behaviour
{
    // Vertical field of view in degrees.
    public float fieldOfView { get; set; } = 60f;
    public float aspect { get { return (float)Screen.width / Screen.height; } }
    public int pixelWidth { get { return Screen.width; } }
    public int pixelHeight { get { return Screen.height; } }

    // The enabled camera on an active object tagged MainCamera.
    public static Camera main
    {
        get
        {
            foreach (GameObject go in Engine.ActiveObjects())
                if (go.tag == "MainCamera")
                {
                    Camera camera = go.GetComponent<Camera>();
                    if (camera != null && camera.enabled)
                        return camera;
                }
            return null;
        }
    }

    float HalfHeightPerDepth { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f); } }

    // Pixels from the bottom left; z is the distance in front of the camera along its view direction.
    public Vector3 WorldToScreenPoint(Vector3 position)
    {
        Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
        float halfHeight = HalfHeightPerDepth * local.z;
        if (halfHeight == 0f)
            return new Vector3(pixelWidth / 2f, pixelHeight / 2f, 0f);
        return new Vector3((local.x / (halfHeight * aspect) + 1f) * 0.5f * pixelWidth, (local.y / halfHeight + 1f) * 0.5f * pixelHeight, local.z);
    }

    public Vector3 ScreenToWorldPoint(Vector3 position)
    {
        float halfHeight = HalfHeightPerDepth * position.z;
        var local = new Vector3((position.x / pixelWidth * 2f - 1f) * halfHeight * aspect, (position.y / pixelHeight * 2f - 1f) * halfHeight, position.z);
        return transform.position + transform.rotation * local;
    }
}
